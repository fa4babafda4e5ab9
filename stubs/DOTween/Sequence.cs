// Stand-in for DOTween's Sequence: plays its appended tweens one after the other, restarting them each loop.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();

        internal Sequence()
        {
        }

        /// <summary>
        /// The tween leaves the global update list; the sequence drives it from then on.
        /// </summary>
        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            t.nested = true;
            children.Add(t);
            return this;
        }

        internal override float Duration
        {
            get
            {
                float sum = 0f;
                foreach (Tween child in children)
                {
                    sum += Span(child);
                }
                return sum;
            }
        }

        // A tween's time in the sequence: its delay and its loops (an endless one counts once).
        private static float Span(Tween t)
        {
            return t.delay + t.Duration * System.Math.Max(t.loops, 1);
        }

        internal override void ReadStartValues()
        {
        }

        internal override void Apply(float time)
        {
            float offset = 0f;
            foreach (Tween child in children)
            {
                child.Seek(time - offset);
                offset += Span(child);
            }
        }

        internal override void ApplyEnd(bool withCallbacks)
        {
            foreach (Tween child in children)
            {
                if (!child.IsComplete())
                {
                    child.Finish(withCallbacks, withCallbacks);
                }
            }
        }

        internal override void OnNewLoop()
        {
            foreach (Tween child in children)
            {
                child.Restart();
            }
        }
    }
}
