// Stand-in for Unity's SceneManager: only the active scene's name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string _activeSceneName = "";

        public static Scene GetActiveScene()
        {
            return new Scene(_activeSceneName);
        }
    }

    public struct Scene
    {
        public string name { get; }

        internal Scene(string name)
        {
            this.name = name;
        }
    }
}
