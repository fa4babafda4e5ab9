// Stand-in for Unity's Sprite: a rectangle of a texture with a pivot and a pixels-per-unit scale.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// Normalised (0..1 over rect), as given to Create.
        /// </summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>
        /// In units from the pivot: the size is the rect's pixel size / pixelsPerUnit.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width, rect.height) / pixelsPerUnit;
                return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y), size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }
}
