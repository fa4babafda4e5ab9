/*
 * Shared colour helpers: alpha setters for sprites and UI graphics, a recursive setter that reuses
 * the Graphic one for each Image found, and the fixed RGB value of each trap colour.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ColourTools
{
    /// <summary>
    /// The trap colours.
    /// </summary>
    public enum Colors
    {
        Green,
        Yellow,
        Orange,
        Red,
        Blue,
        Purple
    }

    public static void SetAlpha(this SpriteRenderer renderer, float alpha)
    {
        // Color is a struct, so the copy is changed and then assigned back; only alpha changes,
        // RGB stays.
        Color colour = renderer.color;
        colour.a = alpha;
        renderer.color = colour;
    }

    public static void SetAlpha(this Graphic graphic, float alpha)
    {
        Color colour = graphic.color;
        colour.a = alpha;
        graphic.color = colour;
    }

    /// <summary>
    /// Sets the alpha of every Image under root, inactive ones included.
    /// </summary>
    public static void SetImageAlphaRecursive(GameObject root, float alpha)
    {
        foreach (Image image in root.GetComponentsInChildren<Image>(true))
        {
            image.SetAlpha(alpha);
        }
    }

    public static Color GetColor(Colors colour)
    {
        // Every colour is opaque, since the three-argument Color constructor sets alpha to 1.
        switch (colour)
        {
            case Colors.Green:
                return new Color(0.2f, 0.8f, 0.2f);
            case Colors.Yellow:
                return new Color(1f, 0.9f, 0.1f);
            case Colors.Orange:
                return new Color(1f, 0.55f, 0f);
            case Colors.Red:
                return new Color(0.9f, 0.1f, 0.1f);
            case Colors.Blue:
                return new Color(0.1f, 0.3f, 0.9f);
            // Purple and any value outside the enum land here.
            default:
                return new Color(0.6f, 0.2f, 0.8f);
        }
    }
}
