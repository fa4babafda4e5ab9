// Stand-in for Unity's Input as a device: the host presses and releases buttons and keys, sets axes and
// the mouse; a change is seen as Down or Up in the one frame after it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<string> _held = new HashSet<string>();
        private static HashSet<string> _thisFrame = new HashSet<string>();
        private static HashSet<string> _lastFrame = new HashSet<string>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }

        internal static void BeginFrame()
        {
            _lastFrame = _thisFrame;
            _thisFrame = new HashSet<string>(_held);
        }

        internal static void Clear()
        {
            _held.Clear();
            _thisFrame.Clear();
            _lastFrame.Clear();
            _axes.Clear();
            mousePosition = Vector3.zero;
        }

        /// <summary>
        /// A button name that was never pressed gives false here, unlike Unity, which throws for a
        /// name not set up in the input manager.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return _thisFrame.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return _thisFrame.Contains(buttonName) && !_lastFrame.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !_thisFrame.Contains(buttonName) && _lastFrame.Contains(buttonName);
        }

        public static bool GetKey(KeyCode key)
        {
            return GetButton("key:" + key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown("key:" + key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return GetButtonUp("key:" + key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetButton("mouse:" + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetButtonDown("mouse:" + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetButtonUp("mouse:" + button);
        }

        /// <summary>
        /// An axis never set gives 0 and a set value comes back as is, unlike Unity, which throws
        /// for an unknown axis and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return _axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static void PressButton(string buttonName)
        {
            _held.Add(buttonName);
        }

        public static void ReleaseButton(string buttonName)
        {
            _held.Remove(buttonName);
        }

        public static void PressKey(KeyCode key)
        {
            PressButton("key:" + key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            ReleaseButton("key:" + key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                PressButton("mouse:" + button);
            }
            else
            {
                ReleaseButton("mouse:" + button);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            mousePosition = position;
        }
    }
}
