// Stand-in for Unity's UnityEventBase: holds the listeners of a UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Subclasses need a public parameterless constructor: Instantiate gives a cloned component a
    /// fresh instance of the event's runtime type.
    /// </summary>
    public abstract class UnityEventBase
    {
        private protected readonly List<System.Delegate> listeners = new List<System.Delegate>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }
}
