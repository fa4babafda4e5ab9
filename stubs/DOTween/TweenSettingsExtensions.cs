// Stand-in for DOTween's TweenSettingsExtensions: chainable settings that return the tween they are called on.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// -1 loops forever; each loop restarts from the start values.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        /// <summary>
        /// Replaces any earlier OnComplete callback.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
