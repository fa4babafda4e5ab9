// Stand-in for Unity's GameObject: a named node with components, an active flag and a place in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> _all = new List<GameObject>();
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isPrefab;

        /// <summary>
        /// Any string is accepted here, and CompareTag only compares strings, while Unity rejects a
        /// tag that is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            t._awoken = true;
            _components.Add(t);
            _all.Add(this);
            if (parent)
            {
                t.SetParent(parent, false);
            }
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !_destroyed && _activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return !_destroyed && !transform.root.gameObject._isPrefab; }
        }

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity. Turning an object on only runs Awake for
        /// components that have not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            if (value)
            {
                WakeHierarchy(this);
            }
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(RectTransform).IsAssignableFrom(type))
            {
                return UseRectTransform();
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type) == null)
                {
                    AddComponent(required.m_Type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            if (InScene && activeInHierarchy)
            {
                EngineHost.Awake(component);
            }
            return component;
        }

        internal RectTransform UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform rect)
            {
                return rect;
            }
            rect = new RectTransform();
            rect.gameObject = this;
            rect._awoken = true;
            rect.CopyLocalFrom(old);
            rect._parent = old._parent;
            if (old._parent)
            {
                old._parent._children[old._parent._children.IndexOf(old)] = rect;
            }
            foreach (Transform child in old._children)
            {
                child._parent = rect;
                rect._children.Add(child);
            }
            _components[0] = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go._components.OfType<T>());
            foreach (Transform child in go.transform._children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>
        /// Searches inactive parents too, while Unity's default call skips components on inactive
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t._parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls every component whether or not the object is active, and says nothing when no
        /// component has the method. Unity sends no messages to inactive objects and by default
        /// logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in _components.ToArray())
            {
                EngineHost.Send(c, methodName, value);
            }
        }

        /// <summary>
        /// Matches the whole name only, so a path with parent and child names joined by a slash
        /// finds nothing, unlike Unity.
        /// </summary>
        public static GameObject Find(string name)
        {
            return SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal static GameObject[] SceneObjects()
        {
            return _all.Where(go => go.InScene).ToArray();
        }

        internal static void ForgetAll()
        {
            foreach (GameObject go in _all)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _all.Clear();
        }

        /// <summary>
        /// Runs Awake on every component of the hierarchy that is now active in the scene and has not had it.
        /// </summary>
        internal static void WakeHierarchy(GameObject go)
        {
            if (!go.InScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                if (!c._awoken)
                {
                    EngineHost.Awake(c);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                WakeHierarchy(child.gameObject);
            }
        }

        internal override void DestroyNow()
        {
            Transform t = transform;
            foreach (Transform child in t._children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in _components.ToArray())
            {
                c.DestroyNow();
            }
            if (t._parent)
            {
                t._parent._children.Remove(t);
            }
            _all.Remove(this);
            _destroyed = true;
        }
    }
}
