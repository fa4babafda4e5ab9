// Stand-in for Unity's Animator: records the triggers set and the state asked to play (no animation runs).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Stand-in record: every trigger set, in order.
        /// </summary>
        public List<string> Triggers = new List<string>();

        public string CurrentState { get; private set; }
        public float NormalizedTime { get; private set; }

        public void SetTrigger(string name) => Triggers.Add(name);

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            CurrentState = stateName;
            NormalizedTime = normalizedTime;
        }

        protected internal override void OnCloned()
        {
            base.OnCloned();
            Triggers = new List<string>(Triggers);
        }
    }
}
