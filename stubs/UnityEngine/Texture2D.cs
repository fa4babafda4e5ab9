// Stand-in for Unity's Texture2D: a pixel buffer in memory (row 0 at the bottom) that can be read
// from the screen or a RenderTexture and encoded as PNG.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32,
        RGBA32
    }

    public class Texture2D : Object
    {
        private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
            : this(width, height)
        {
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public Color GetPixel(int x, int y) => _pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;
        public Color[] GetPixels() => (Color[])_pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, _pixels, _pixels.Length);

        /// <summary>
        /// Copies the source rectangle of RenderTexture.active, or of the screen when none is active, to
        /// (destX, destY); what falls outside either buffer is skipped.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture active = RenderTexture.active;
            Color[] from = active != null ? active.pixels : Camera.ScreenPixels();
            int fromWidth = active != null ? active.width : Screen.width;
            int fromHeight = from.Length / fromWidth;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (sx >= 0 && sy >= 0 && sx < fromWidth && sy < fromHeight && dx >= 0 && dy >= 0 && dx < width && dy < height)
                    {
                        _pixels[dy * width + dx] = from[sy * fromWidth + sx];
                    }
                }
            }
        }

        /// <summary>
        /// Uploads to the GPU in Unity; here the pixels are already where readers look.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// New size, blank (transparent) pixels.
        /// </summary>
        public void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public byte[] EncodeToPNG()
        {
            byte[] rgba = new byte[width * height * 4];
            for (int i = 0; i < _pixels.Length; i++)
            {
                // PNG rows go from the top, the buffer's from the bottom.
                int at = ((height - 1 - i / width) * width + i % width) * 4;
                Color c = _pixels[i];
                rgba[at] = ToByte(c.r);
                rgba[at + 1] = ToByte(c.g);
                rgba[at + 2] = ToByte(c.b);
                rgba[at + 3] = ToByte(c.a);
            }
            MemoryStream stream = new MemoryStream();
            new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        private static byte ToByte(float channel) => (byte)Math.Round(Mathf.Clamp01(channel) * 255f);
    }
}
