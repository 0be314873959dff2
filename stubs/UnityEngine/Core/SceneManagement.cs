// Stand-in for UnityEngine.SceneManagement (a load is done by Host at the end of the frame through Host.OnLoadScene).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public enum UnloadSceneOptions { None, UnloadAllEmbeddedSceneObjects }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex => Host.BuildScenes.IndexOf(name);
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Host.BuildScenes[sceneBuildIndex]);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestScene(sceneName, mode == LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.RequestScene(sceneName, mode == LoadSceneMode.Single);
    }
}
