// Stand-in for Unity's LineRenderer: the line's points as data (nothing is drawn).
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        /// <summary>
        /// Setting it keeps the points that still fit; new ones are zero.
        /// </summary>
        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];

        /// <summary>
        /// Sets the first positionCount points (fewer when the array is shorter).
        /// </summary>
        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }

        protected internal override void OnCloned()
        {
            base.OnCloned();
            _positions = (Vector3[])_positions.Clone();
        }
    }
}
