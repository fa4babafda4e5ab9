// Stand-in for Unity's PolygonCollider2D: its closed paths (local points) as data.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        private List<Vector2[]> _paths = new List<Vector2[]> { new Vector2[0] };

        /// <summary>
        /// Setting it keeps the paths that still fit; new ones are empty.
        /// </summary>
        public int pathCount
        {
            get { return _paths.Count; }
            set
            {
                if (value < _paths.Count)
                {
                    _paths.RemoveRange(value, _paths.Count - value);
                }
                while (_paths.Count < value)
                {
                    _paths.Add(new Vector2[0]);
                }
            }
        }

        /// <summary>
        /// Path 0.
        /// </summary>
        public Vector2[] points
        {
            get { return GetPath(0); }
            set { SetPath(0, value); }
        }

        public Vector2[] GetPath(int index) => (Vector2[])_paths[index].Clone();
        public void SetPath(int index, Vector2[] points) => _paths[index] = (Vector2[])points.Clone();

        protected internal override void OnCloned()
        {
            base.OnCloned();
            _paths = new List<Vector2[]>(_paths);
        }
    }
}
