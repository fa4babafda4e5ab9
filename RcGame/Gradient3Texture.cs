/*
 * Sets up a three-colour vertical gradient on a sprite's material. The top, middle and bottom
 * colours, the middle position, and fixed x and y scales are written as shader properties. Setup
 * runs at Start when a renderer is assigned, and again from BeginPlay.
 */
using UnityEngine;

public class Gradient3Texture : GradientTexture
{
    [SerializeField]
    protected Color _middleColor;

    [SerializeField]
    protected bool _isRecolourAnim;

    void Start()
    {
        if (_spriteRenderer == null)
        {
            return;
        }
        
        Initialize();
    }

    public override void BeginPlay()
    {
        Initialize();
    }

    void Initialize()
    {
        _mainCamera = Camera.main;

        UpdateTexture(null, _spriteRenderer, true);

        // In Unity, reading .material gives this renderer its own material instance, so these
        // values do not affect other sprites that share the material asset.
        _spriteRenderer.material.SetColor("_ColorTop", _topColor);
        _spriteRenderer.material.SetColor("_ColorMid", _middleColor);
        _spriteRenderer.material.SetColor("_ColorBot", _bottomColor);

        _spriteRenderer.material.SetFloat("_Middle", _initialOffset);

        if (_isRecolourAnim)
        {
            RecolourAnimation.InitNonDefaultRecolourable(_spriteRenderer);
        }

        _spriteRenderer.material.SetFloat("_YScale", 0.05f);
        _spriteRenderer.material.SetFloat("_XScale", 5.0f);
    }
}
