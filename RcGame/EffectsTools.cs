/*
 * Creates a one-off tinted square at a position and removes it later through a DOTween delayed
 * call.
 */
using DG.Tweening;
using UnityEngine;

public static class EffectsTools
{
    public enum EffectType
    {
        LowerShine
    }

    private const float EffectLifetime = 0.5f;

    /// <summary>
    /// Shows a short-lived placeholder effect: a blank sprite in the given colour, destroyed after
    /// EffectLifetime seconds.
    /// </summary>
    public static GameObject RunBasicEffect(EffectType type, Vector3 position, Quaternion rotation, float scale, Color colour)
    {
        var effect = new GameObject("Effect_" + type);
        effect.transform.position = position;
        effect.transform.rotation = rotation;
        effect.transform.localScale = new Vector3(scale, scale, scale);

        // A single white pixel, so the renderer's colour alone gives the effect its tint.
        var texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        texture.SetPixels(new Color[] { Color.white });
        texture.Apply();

        var spriteRenderer = effect.AddComponent<SpriteRenderer>();
        // At Sprite.Create's default of 100 pixels per unit the sprite spans 0.01 units before
        // scale; the centred pivot puts it on position.
        spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        spriteRenderer.color = colour;

        DOVirtual.DelayedCall(EffectLifetime, () => Object.Destroy(effect));
        return effect;
    }
}
