// Stand-in for DOTween's Tweener: moves one value along its ease, from the value read when it starts to its end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly float duration;
        private readonly Action readStartValue;
        private readonly Action<float> apply;

        /// <summary>
        /// apply sets the value at an eased fraction (0 start, 1 end).
        /// </summary>
        internal Tweener(object target, float duration, Action readStartValue, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.readStartValue = readStartValue;
            this.apply = apply;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override void ReadStartValues()
        {
            readStartValue();
        }

        internal override void Apply(float time)
        {
            apply(Evaluate(ease, duration > 0f ? time / duration : 1f));
        }

        internal override void ApplyEnd(bool withCallbacks)
        {
            apply(1f);
        }

        private static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return k;
                case Ease.InQuad:
                    return k * k;
                case Ease.InOutQuad:
                    return k < 0.5f ? 2f * k * k : -1f + (4f - 2f * k) * k;
                case Ease.OutBack:
                    k -= 1f;
                    return k * k * (2.70158f * k + 1.70158f) + 1f;
                case Ease.OutElastic:
                    if (k == 0f || k == 1f)
                    {
                        return k;
                    }
                    return MathF.Pow(2f, -10f * k) * MathF.Sin((k - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
                default:
                    return k * (2f - k);
            }
        }
    }
}
