// Stand-in for Unity's MonoBehaviour: the base of the game's scripts; coroutines run in the frame loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step(false);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            EngineHost.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
