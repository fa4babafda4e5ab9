// Stand-in for Unity's Coroutine: an iterator resumed by the frame loop after `yield return null`
// (next frame, after Update) or `yield return new WaitForEndOfFrame()` (end of the frame).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        internal int _resumeFrame;
        internal bool _atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        /// <summary>
        /// Runs the iterator to its next yield and queues it to resume; false when it has ended.
        /// </summary>
        internal bool Step(bool inEndOfFramePhase)
        {
            if (!_routine.MoveNext())
            {
                return false;
            }
            _atEndOfFrame = _routine.Current is WaitForEndOfFrame;
            _resumeFrame = Time.frameCount + (_atEndOfFrame && !inEndOfFramePhase ? 0 : 1);
            EngineHost.Queue(this);
            return true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
