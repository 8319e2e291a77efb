// Stand-in for the Unity engine: SceneManager. No scene files here: a load names the active scene and ends the old one.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return true; }
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The old scene's objects go at the end of this frame, except those kept by DontDestroyOnLoad.
            if (mode == LoadSceneMode.Single)
                foreach (GameObject root in EngineLoop.Roots)
                    if (!root.keepOnLoad) Object.Destroy(root);
            active = sceneName;
            Time.levelLoadAt = Time.now;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation(true);
        }

        internal static void ResetScene() { active = ""; }
    }
}
