// Stand-in for DOTween's DOTween class: the running tweens, advanced once a frame by the engine stand-in.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Tweens made while this is true advance by the unscaled delta time.
        /// </summary>
        public static bool defaultTimeScaleIndependent;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static int Kill(object target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target == target && t.IsActive())
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        public static int KillAll()
        {
            Tween[] all = tweens.ToArray();
            foreach (Tween t in all)
            {
                t.Kill();
            }
            return all.Length;
        }

        /// <summary>
        /// Called by the engine stand-in after the Update phase of each frame.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                // As in DOTween's safe mode, a tween whose target was destroyed is killed.
                if (t.target is UnityEngine.Object o && !o)
                {
                    t.Kill();
                }
                else if (t.IsActive())
                {
                    t.Advance(t.timeScaleIndependent ? unscaledDeltaTime : deltaTime);
                }
            }
        }

        /// <summary>
        /// A tweener from the value getter reads when it starts to endValue, set through lerp.
        /// </summary>
        internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, System.Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return new Tweener(target, duration, () => start = getter(), k => setter(lerp(start, endValue, k)));
        }
    }
}
