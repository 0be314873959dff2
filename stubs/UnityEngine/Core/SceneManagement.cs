// Stand-in for UnityEngine.SceneManagement (a load is done by Host at the end of the frame through Host.OnLoadScene).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public enum UnloadSceneOptions { UnloadAllEmbeddedSceneObjects }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };

        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(Host.BuildScenes[sceneBuildIndex]);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.RequestScene(sceneName);
    }
}
