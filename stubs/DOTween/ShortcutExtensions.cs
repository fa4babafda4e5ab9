// Stand-in for DOTween's shortcut extensions: tweens of Transform, RectTransform, SpriteRenderer and Graphic values, each targeting that component.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make<Vector3>(target, () => target.position, x => target.position = snapping ? new Vector3(MathF.Round(x.x), MathF.Round(x.y), MathF.Round(x.z)) : x, endValue, duration, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make<float>(target, () => target.position.y, y =>
            {
                Vector3 position = target.position;
                position.y = snapping ? MathF.Round(y) : y;
                target.position = position;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Swings the scale by punch and back in vibrato half-waves that shrink to the start scale
        /// at the end; elasticity (0 to 1) scales the swings past the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return DOTween.Make<Vector3>(target, () => target.localScale, x => target.localScale = x, punch, duration, (start, p, k) =>
            {
                float wave = MathF.Sin(k * MathF.PI * vibrato);
                if (wave < 0f)
                {
                    wave *= elasticity;
                }
                return start + p * (wave * (1f - k));
            });
        }

        /// <summary>
        /// Turns through the Euler angles, from those read at the start to endValue.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // This lerps the raw Euler angles, so a turn from 350 to 10 degrees passes back
            // through 180. DOTween's default RotateMode.Fast instead takes the shortest way, about
            // 20 degrees.
            return DOTween.Make<Vector3>(target, () => target.eulerAngles, x => target.eulerAngles = x, endValue, duration, Lerp);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Make<Vector2>(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Fade(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make<Color>(target, () => target.color, x => target.color = x, endValue, duration, Lerp);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween t in DOTween.tweens.ToArray())
            {
                if (t.target == (object)target && t.IsActive())
                {
                    t.Complete(withCallbacks);
                    count++;
                }
            }
            return count;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static Tweener Fade(Component target, DOGetter<Color> getColor, DOSetter<Color> setColor, float endValue, float duration)
        {
            return DOTween.Make<float>(target, () => getColor().a, a =>
            {
                Color color = getColor();
                color.a = a;
                setColor(color);
            }, endValue, duration, Lerp);
        }

        // Unclamped, so eases that overshoot (OutBack, OutElastic) go past the end value.
        private static float Lerp(float a, float b, float k)
        {
            return a + (b - a) * k;
        }

        private static Vector2 Lerp(Vector2 a, Vector2 b, float k)
        {
            return a + (b - a) * k;
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return a + (b - a) * k;
        }

        private static Color Lerp(Color a, Color b, float k)
        {
            return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
        }
    }
}
