// Stand-in for Unity's Camera: an unrotated orthographic view, with a flat renderer that draws only
// MeshRenderer triangles in their material colour.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox,
        SolidColor,
        Depth,
        Nothing
    }

    public class Camera : Behaviour
    {
        private static Color[] _screen = new Color[0];
        private static bool _screenStale = true;

        public bool orthographic = true;
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        public RenderTexture targetTexture;

        /// <summary>
        /// The first enabled camera in the scene whose GameObject is tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        /// <summary>
        /// Always maps as an orthographic view, even when orthographic is false, where Unity would
        /// use a perspective projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            float height = orthographicSize * 2f;
            return new Vector3(
                camera.x + (position.x / pixelWidth - 0.5f) * height * aspect,
                camera.y + (position.y / pixelHeight - 0.5f) * height,
                camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ToScreen(position, pixelWidth, pixelHeight);

        private Vector3 ToScreen(Vector3 position, int width, int height)
        {
            Vector3 camera = transform.position;
            float worldHeight = orthographicSize * 2f;
            return new Vector3(
                ((position.x - camera.x) / (worldHeight * width / height) + 0.5f) * width,
                ((position.y - camera.y) / worldHeight + 0.5f) * height,
                position.z - camera.z);
        }

        /// <summary>
        /// Needs a targetTexture. With none, the next line throws, while Unity renders to the
        /// screen.
        /// </summary>
        public void Render()
        {
            RenderInto(targetTexture.pixels, targetTexture.width, targetTexture.height);
        }

        /// <summary>
        /// Called at the end of every frame: the screen is drawn again only when it is next read.
        /// </summary>
        internal static void RenderScreen()
        {
            _screenStale = true;
        }

        /// <summary>
        /// The screen (Screen.width x Screen.height, row 0 at the bottom) as Camera.main last saw it.
        /// </summary>
        internal static Color[] ScreenPixels()
        {
            if (_screenStale || _screen.Length != Screen.width * Screen.height)
            {
                _screen = new Color[Screen.width * Screen.height];
                main?.RenderInto(_screen, Screen.width, Screen.height);
                _screenStale = false;
            }
            return _screen;
        }

        private void RenderInto(Color[] pixels, int width, int height)
        {
            // Starts from transparent black whatever clearFlags and backgroundColor hold, unlike
            // Unity, which clears to backgroundColor for SolidColor.
            Array.Clear(pixels);
            // There is no depth test or sorting, so where triangles overlap, the one drawn last
            // keeps the pixel, unlike Unity.
            foreach (MeshRenderer renderer in FindObjectsOfType<MeshRenderer>())
            {
                MeshFilter filter = renderer.GetComponent<MeshFilter>();
                if (!renderer.enabled || filter == null || filter.sharedMesh == null || renderer.sharedMaterial == null)
                {
                    continue;
                }
                Vector3[] vertices = Array.ConvertAll(filter.sharedMesh.vertices, v => ToScreen(renderer.transform.TransformPoint(v), width, height));
                int[] triangles = filter.sharedMesh.triangles;
                for (int i = 0; i + 2 < triangles.Length; i += 3)
                {
                    FillTriangle(pixels, width, height, vertices[triangles[i]], vertices[triangles[i + 1]], vertices[triangles[i + 2]], renderer.sharedMaterial.color);
                }
            }
        }

        /// <summary>
        /// Sets every pixel whose centre lies inside the triangle (either winding, edges included).
        /// </summary>
        private static void FillTriangle(Color[] pixels, int width, int height, Vector3 a, Vector3 b, Vector3 c, Color color)
        {
            if (Edge(a, b, c.x, c.y) == 0f)
            {
                return;
            }
            int minX = Math.Max(0, (int)Math.Floor(Math.Min(a.x, Math.Min(b.x, c.x))));
            int maxX = Math.Min(width - 1, (int)Math.Ceiling(Math.Max(a.x, Math.Max(b.x, c.x))));
            int minY = Math.Max(0, (int)Math.Floor(Math.Min(a.y, Math.Min(b.y, c.y))));
            int maxY = Math.Min(height - 1, (int)Math.Ceiling(Math.Max(a.y, Math.Max(b.y, c.y))));
            for (int y = minY; y <= maxY; y++)
            {
                for (int x = minX; x <= maxX; x++)
                {
                    float e0 = Edge(a, b, x + 0.5f, y + 0.5f), e1 = Edge(b, c, x + 0.5f, y + 0.5f), e2 = Edge(c, a, x + 0.5f, y + 0.5f);
                    if ((e0 >= 0f && e1 >= 0f && e2 >= 0f) || (e0 <= 0f && e1 <= 0f && e2 <= 0f))
                    {
                        pixels[y * width + x] = color;
                    }
                }
            }
        }

        private static float Edge(Vector3 from, Vector3 to, float px, float py)
        {
            return (to.x - from.x) * (py - from.y) - (to.y - from.y) * (px - from.x);
        }
    }
}
