// Stand-in for Unity's Application: the platform (set by the host) and level loading by name.
namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isConsolePlatform
        {
            get { return platform == RuntimePlatform.PS4 || platform == RuntimePlatform.XboxOne || platform == RuntimePlatform.Switch; }
        }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
        }

        /// <summary>
        /// Makes the named scene the active one; the host's part builds its objects.
        /// </summary>
        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager._activeSceneName = name;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        OSXEditor,
        LinuxEditor,
        WindowsPlayer,
        LinuxPlayer,
        Android,
        IPhonePlayer,
        PS4,
        XboxOne,
        Switch
    }
}
