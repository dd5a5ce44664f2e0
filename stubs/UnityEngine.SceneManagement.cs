// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): it records the scene asked for;
// building that scene's objects is the host's part.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        // The scene the host is to build next, and how; null once it is built.
        public static string requested;
        public static LoadSceneMode requestedMode;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            requested = sceneName;
            requestedMode = mode;
            if (mode == LoadSceneMode.Single) active.name = sceneName;
        }

        public static Scene GetActiveScene() { return active; }
    }
}
