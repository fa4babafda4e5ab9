// Stand-in for Unity's RenderTexture: a pixel buffer a Camera renders into (row 0 at the bottom).
namespace UnityEngine
{
    public class RenderTexture : Object
    {
        internal Color[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Where Texture2D.ReadPixels reads from; null means the screen.
        /// </summary>
        public static RenderTexture active { get; set; }

        public int width { get; private set; }
        public int height { get; private set; }
    }
}
