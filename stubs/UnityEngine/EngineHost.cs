// Stand-in for the Unity player loop: the host's part (the example, the tests) runs frames with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>
        /// One frame: input edges, Start for new components, Update, tweens, coroutines after
        /// `yield return null`, LateUpdate, the screen, then coroutines waiting for the end of the frame.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Time.unscaledDeltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            Component[] components = GameObject.SceneObjects().SelectMany(go => go._components).ToArray();
            foreach (Component c in components)
            {
                if (!c._started && Runs(c))
                {
                    c._started = true;
                    Send(c, "Start", null);
                }
            }
            SendAll(components, "Update");
            DG.Tweening.DOTween.ManualUpdate(deltaTime, deltaTime);
            ResumeCoroutines(false);
            SendAll(components, "LateUpdate");
            Camera.RenderScreen();
            ResumeCoroutines(true);
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Empties the scene and puts every engine setting back to its default.
        /// </summary>
        public static void Reset()
        {
            GameObject.ForgetAll();
            _coroutines.Clear();
            DG.Tweening.DOTween.KillAll();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Screen.width = 1920;
            Screen.height = 1080;
            Application.platform = RuntimePlatform.LinuxPlayer;
            SceneManagement.SceneManager._activeSceneName = "";
            Time.time = 0;
            Cursor.visible = true;
        }

        /// <summary>
        /// A GameObject kept outside the scene, as a prefab asset: no life cycle, not found by the Find calls.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab._isPrefab = true;
            return prefab;
        }

        private static bool Runs(Component c)
        {
            return c._awoken && !c._destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        private static void SendAll(Component[] components, string message)
        {
            foreach (Component c in components)
            {
                if (c._started && Runs(c))
                {
                    Send(c, message, null);
                }
            }
        }

        internal static void Awake(Component c)
        {
            c._awoken = true;
            Send(c, "Awake", null);
        }

        /// <summary>
        /// Calls the named method, public or private, declared on the component's class or a base; false when there is none.
        /// </summary>
        internal static bool Send(Component c, string message, object value)
        {
            MethodInfo method = Find(c.GetType(), message);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            _messages[(type, name)] = found;
            return found;
        }

        internal static void Queue(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            _coroutines.RemoveAll(c => c._owner == owner);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            Coroutine[] due = _coroutines.Where(c => c._atEndOfFrame == endOfFrame && c._resumeFrame <= Time.frameCount).ToArray();
            _coroutines.RemoveAll(due.Contains);
            foreach (Coroutine c in due)
            {
                if (c._owner && c._owner.gameObject.activeInHierarchy)
                {
                    c.Step(endOfFrame);
                }
            }
        }
    }
}
