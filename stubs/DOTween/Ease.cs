// Stand-in for DOTween's Ease: the easing curves a tween can follow.
namespace DG.Tweening
{
    /// <summary>
    /// Unset means DOTween's default, OutQuad.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        OutBack,
        OutElastic
    }
}
