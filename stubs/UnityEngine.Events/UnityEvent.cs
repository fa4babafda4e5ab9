// Stand-in for Unity's UnityEvent: a list of parameterless listeners called in the order they were added.
namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        // Calls a copy of the list, so a listener may add or remove listeners.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
