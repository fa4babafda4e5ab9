using UnityEngine;

/// <summary>
/// Base of the gradient backgrounds: a sprite whose material shader draws the colours.
/// </summary>
public class GradientTexture : LevelSerializable
{
    [SerializeField]
    protected SpriteRenderer _spriteRenderer;

    [SerializeField]
    protected Color _topColor;

    [SerializeField]
    protected Color _bottomColor;

    [SerializeField]
    protected float _initialOffset;

    /// <summary>
    /// Gives renderer a sprite of texture (a small blank one when null); with fitToCamera the
    /// renderer is scaled to cover the main camera's view.
    /// </summary>
    protected void UpdateTexture(Texture2D texture, SpriteRenderer renderer, bool fitToCamera)
    {
        if (texture == null)
        {
            texture = new Texture2D(4, 4);
        }
        renderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        if (fitToCamera)
        {
            Camera camera = Camera.main;
            float worldHeight = camera.orthographicSize * 2f;
            float worldWidth = worldHeight * camera.aspect;
            Vector3 size = renderer.sprite.bounds.size;
            renderer.transform.localScale = new Vector3(worldWidth / size.x, worldHeight / size.y, 1f);
        }
    }
}
