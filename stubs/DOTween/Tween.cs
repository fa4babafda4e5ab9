// Stand-in for DOTween's Tween: the delay, loops, completion and killing shared by tweeners and sequences.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        // Float sums of frame times fall just short (50 x 0.02 gives 0.9999996), so a time within
        // this of a delay or end counts as reached.
        private const float Epsilon = 0.0001f;

        internal object target;
        internal Ease ease;
        internal float delay;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool timeScaleIndependent = DOTween.defaultTimeScaleIndependent;
        internal bool nested;

        private float position;
        private int loopsDone;
        private bool started;
        private bool completed;
        private bool killed;

        protected Tween()
        {
            DOTween.tweens.Add(this);
        }

        // One loop, without the delay.
        internal abstract float Duration { get; }

        internal abstract void ReadStartValues();

        // Sets the values at that time within one loop.
        internal abstract void Apply(float time);

        internal abstract void ApplyEnd(bool withCallbacks);

        internal virtual void OnNewLoop()
        {
        }

        internal void Advance(float deltaTime)
        {
            Seek(position + deltaTime);
        }

        // total: the time since the tween was first updated, its delay included.
        internal void Seek(float total)
        {
            if (killed || completed)
            {
                return;
            }
            position = total;
            if (total + Epsilon < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                ReadStartValues();
            }
            float time = total - delay;
            float duration = Duration;
            if (loops >= 0 && time + Epsilon >= duration * loops)
            {
                Finish(true, true);
                return;
            }
            int loop = duration > 0f ? (int)(time / duration) : 0;
            if (loop != loopsDone)
            {
                Apply(duration);
                OnNewLoop();
                loopsDone = loop;
            }
            Apply(time - loop * duration);
        }

        // Lets a sequence play this tween again, from the start values it already read.
        internal void Restart()
        {
            completed = false;
            loopsDone = 0;
        }

        internal void Finish(bool withCallbacks, bool ownCallback)
        {
            if (!started)
            {
                started = true;
                ReadStartValues();
            }
            ApplyEnd(withCallbacks);
            completed = true;
            if (!nested)
            {
                Kill();
            }
            if (ownCallback && onComplete != null)
            {
                onComplete();
            }
        }

        public void Complete()
        {
            Complete(false);
        }

        /// <summary>
        /// Jumps to the end values and runs OnComplete; withCallbacks also runs those of a
        /// sequence's tweens.
        /// </summary>
        public void Complete(bool withCallbacks)
        {
            if (!killed && !completed)
            {
                Finish(withCallbacks, true);
            }
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            killed = true;
            DOTween.tweens.Remove(this);
        }

        public bool IsComplete()
        {
            return completed;
        }

        // A tween is killed when it completes.
        public bool IsActive()
        {
            return !killed;
        }
    }
}
