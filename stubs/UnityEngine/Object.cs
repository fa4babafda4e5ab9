// Stand-in for Unity's Object: names, destruction (null after Destroy), cloning and scene look-ups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId = 1;
        private int _id = _nextId++;
        internal bool _destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return _id;
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : false;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Called on a fresh clone after its fields were copied and re-pointed; deep-copy own collections here.
        /// </summary>
        protected internal virtual void OnCloned()
        {
        }

        internal virtual void DestroyNow()
        {
            _destroyed = true;
        }

        /// <summary>
        /// Takes effect at once here, so the object compares equal to null straight after the call,
        /// unlike Unity, which destroys it at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                obj.DestroyNow();
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
            {
                return (T)(Object)CloneHierarchy(go, null);
            }
            if (original is Component c)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                CloneHierarchy(c.gameObject, map);
                return (T)map[c];
            }
            // A copy that is not a GameObject or Component keeps the original's name here, unlike
            // Unity, which appends "(Clone)"; it still gets a fresh instance ID before OnCloned
            // runs.
            Object copy = (Object)original.MemberwiseClone();
            copy._id = _nextId++;
            copy.OnCloned();
            return (T)copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Instantiate(original);
            RootOf(clone).SetParent(parent, false);
            return clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = Instantiate(original);
            Transform root = RootOf(clone);
            if (parent)
            {
                root.SetParent(parent, false);
            }
            root.position = position;
            root.rotation = rotation;
            return clone;
        }

        private static Transform RootOf(Object clone)
        {
            return clone is GameObject go ? go.transform : ((Component)clone).transform;
        }

        /// <summary>
        /// Copies a GameObject hierarchy: every component is copied field by field, then fields that point
        /// inside the hierarchy are pointed at the copy's parts. Awake runs once the whole copy exists.
        /// </summary>
        private static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            GameObject root = CopyObjects(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (Object clone in map.Values)
            {
                if (clone is Component)
                {
                    Repoint(clone, map);
                    clone.OnCloned();
                }
            }
            GameObject.WakeHierarchy(root);
            return root;
        }

        private static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, parent);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy._activeSelf = original._activeSelf;
            map[original] = copy;
            foreach (Component c in original._components)
            {
                Component cc;
                if (c is Transform t)
                {
                    cc = copy.transform;
                    if (t is RectTransform && !(cc is RectTransform))
                    {
                        cc = copy.UseRectTransform();
                    }
                    ((Transform)cc).CopyLocalFrom(t);
                }
                else
                {
                    // Every field is copied here, private and non-serialized ones included, unlike
                    // Unity, which copies only serialized fields and leaves the rest at their
                    // defaults.
                    cc = (Component)c.MemberwiseClone();
                    cc._id = _nextId++;
                    cc._awoken = false;
                    cc._started = false;
                    copy._components.Add(cc);
                }
                map[c] = cc;
            }
            foreach (Transform child in original.transform._children.ToArray())
            {
                CopyObjects(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void Repoint(Object clone, Dictionary<Object, Object> map)
        {
            if (clone is Transform)
            {
                return;
            }
            for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(clone);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        field.SetValue(clone, mapped);
                    }
                    else if (value is UnityEventBase)
                    {
                        // Event fields start empty on the copy here, unlike Unity, where listeners
                        // set in the inspector are kept.
                        field.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    }
                    else if (value is Delegate)
                    {
                        field.SetValue(clone, null);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        field.SetValue(clone, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            copy.Add(item is Object io && map.TryGetValue(io, out Object m) ? m : item);
                        }
                        field.SetValue(clone, copy);
                    }
                }
            }
        }

        public static T FindObjectOfType<T>() where T : class
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go._components.OfType<T>());
                }
            }
            return found.ToArray();
        }
    }
}
