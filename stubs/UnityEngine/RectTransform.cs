// Stand-in for Unity's RectTransform: a Transform with a rectangle centred on its position.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, in world space.
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            float x = sizeDelta.x / 2, y = sizeDelta.y / 2;
            corners[0] = TransformPoint(new Vector3(-x, -y, 0));
            corners[1] = TransformPoint(new Vector3(-x, y, 0));
            corners[2] = TransformPoint(new Vector3(x, y, 0));
            corners[3] = TransformPoint(new Vector3(x, -y, 0));
        }

        internal override void CopyLocalFrom(Transform other)
        {
            base.CopyLocalFrom(other);
            if (other is RectTransform rect)
            {
                sizeDelta = rect.sizeDelta;
            }
        }
    }
}
