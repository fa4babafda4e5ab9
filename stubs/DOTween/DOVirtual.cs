// Stand-in for DOTween's DOVirtual: a callback run after a delay.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        /// <summary>
        /// As in DOTween, the delay ignores the time scale.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            Sequence s = DOTween.Sequence();
            s.delay = delay;
            s.onComplete = callback;
            s.timeScaleIndependent = true;
            return s;
        }
    }
}
