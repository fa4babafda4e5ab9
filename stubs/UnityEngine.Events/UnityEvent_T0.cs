// Stand-in for Unity's UnityEvent<T0>: a list of one-argument listeners called in the order they were added.
namespace UnityEngine.Events
{
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        // Calls a copy of the list, so a listener may add or remove listeners.
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
