// Stand-in for Unity's SpriteRenderer: the sprite and how it is tinted and laid out (nothing is drawn).
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple,
        Sliced,
        Tiled
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; }
        public bool flipX { get; set; }
    }
}
