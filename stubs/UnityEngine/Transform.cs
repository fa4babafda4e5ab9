// Stand-in for Unity's Transform: position, rotation and scale in a parent hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent ? _parent.TransformPoint(_localPosition) : _localPosition; }
            set { _localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return _parent ? _parent.rotation * _localRotation : _localRotation; }
            set { _localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return _parent ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent ? _parent.root : this; }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (_parent)
            {
                _parent._children.Remove(this);
            }
            _parent = newParent ? newParent : null;
            if (_parent)
            {
                _parent._children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent ? _parent.lossyScale : Vector3.one;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            GameObject.WakeHierarchy(gameObject);
        }

        /// <summary>
        /// A direct child by name, or a path of names separated by '/'.
        /// </summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current._children.Find(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }

        /// <summary>
        /// This stub combines world rotation with lossyScale. Under a rotated child of a parent
        /// scaled unevenly, it leaves out the skew that Unity keeps through its full local-to-world
        /// matrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        private static float Divide(float value, float by)
        {
            return by == 0 ? 0 : value / by;
        }

        internal virtual void CopyLocalFrom(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }
}
