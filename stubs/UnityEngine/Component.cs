// Stand-in for Unity's Component: a part of a GameObject, with the GameObject's look-ups.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _started;

        public GameObject gameObject
        {
            get { return _gameObject; }
            internal set { _gameObject = value; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return _gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            _gameObject.SendMessage(methodName, value);
        }

        /// <summary>
        /// A Transform is only flagged destroyed and stays listed; Unity refuses to destroy a
        /// Transform at all.
        /// </summary>
        internal override void DestroyNow()
        {
            if (!(this is Transform))
            {
                if (_awoken)
                {
                    EngineHost.Send(this, "OnDestroy", null);
                }
                _gameObject._components.Remove(this);
            }
            _destroyed = true;
        }
    }
}
