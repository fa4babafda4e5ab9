// Stand-in for the TextureScale helper: resizes a Texture2D in place by bilinear interpolation.
using UnityEngine;

public static class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] source = tex.GetPixels();
        int width = tex.width, height = tex.height;
        Color[] result = new Color[newWidth * newHeight];
        float xRatio = (float)width / newWidth, yRatio = (float)height / newHeight;
        for (int y = 0; y < newHeight; y++)
        {
            // Each new pixel centre is mapped back onto the old pixel centres.
            float sy = Mathf.Clamp((y + 0.5f) * yRatio - 0.5f, 0f, height - 1);
            int y0 = (int)sy, y1 = Mathf.Min(y0 + 1, height - 1);
            float fy = sy - y0;
            for (int x = 0; x < newWidth; x++)
            {
                float sx = Mathf.Clamp((x + 0.5f) * xRatio - 0.5f, 0f, width - 1);
                int x0 = (int)sx, x1 = Mathf.Min(x0 + 1, width - 1);
                float fx = sx - x0;
                Color bottom = Color.Lerp(source[y0 * width + x0], source[y0 * width + x1], fx);
                Color top = Color.Lerp(source[y1 * width + x0], source[y1 * width + x1], fx);
                result[y * newWidth + x] = Color.Lerp(bottom, top, fy);
            }
        }
        tex.Resize(newWidth, newHeight);
        tex.SetPixels(result);
        tex.Apply();
    }
}
