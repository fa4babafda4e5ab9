using System.Collections.Generic;
using UnityEngine;

public static class RecolourAnimation
{
    /// <summary>
    /// Renderers that keep their own material colours when the level is recoloured.
    /// </summary>
    public static readonly List<SpriteRenderer> NonDefaultRecolourables = new List<SpriteRenderer>();

    public static void InitNonDefaultRecolourable(SpriteRenderer renderer)
    {
        NonDefaultRecolourables.Add(renderer);
    }
}
