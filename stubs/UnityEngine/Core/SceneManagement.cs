// Stand-in for the Unity engine (not the real engine): scene loading over the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string sceneName;
        internal int index;
        public string name { get { return sceneName ?? ""; } }
        public int buildIndex { get { return index; } }
        public bool isLoaded { get { return sceneName != null; } }
        public bool IsValid() { return sceneName != null; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return SceneBuilder.ActiveScene; }

        /// <summary>Loads at the start of the next frame (as the engine does).</summary>
        public static void LoadScene(string sceneName) { SceneBuilder.Request(sceneName, null); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { SceneBuilder.Request(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            return SceneBuilder.Request(sceneName, op) ? op : null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }

        public static int sceneCount { get { return SceneBuilder.ActiveScene.isLoaded ? 1 : 0; } }
    }
}
