using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Evdenex.Core;
using Evdenex.Tasks;

namespace Solmeren
{
    /// <summary>
    /// Every scene holds one. On Start it hands itself to each ISceneController of the scene, then
    /// the scene starts; it serves scene loads, saved state and assets to them.
    /// </summary>
    public class SolmerenSceneController : MonoBehaviour, ISceneStarter
    {
        public class TaskSetupData
        {
            public string taskIdentifier;
            public string sceneToUnload;
            public string sceneToLoad;
            public LoadSceneMode mode;
            public UnloadSceneOptions unloadMode;
        }

        public static SolmerenSceneController Inst { get; private set; }

        static string _lastSceneId;
        static string _nextSceneTag;

        public WLevelSettings levelSettings = new WLevelSettings();
        public string curSceneId;
        public string prevSceneId;

        bool _isInitializing;
        bool _isStarted;

        public WEngine Engine => WEngine.Ins;
        public ISettingsProvider SettingsProvider => WEngine.Settings;
        public WState State { get; } = new WState();
        public WAssetService AssetService { get; } = new WAssetService();
        /// <summary>
        /// The tag the previous scene passed to StartScene.
        /// </summary>
        public string sceneTag { get; private set; }

        public event Action<bool> OnFocus;
        public event Action<bool> OnUnfocus;

        void Awake()
        {
            Inst = this;
            curSceneId = SceneManager.GetActiveScene().name;
            prevSceneId = _lastSceneId;
            _lastSceneId = curSceneId;
            sceneTag = _nextSceneTag;
        }

        /// <summary>
        /// The scene's start is handed to the engine's scene loader, which covers the screen and fades its cover out.
        /// </summary>
        void Start() => GetController<SolmerenSceneLoader>().Load(new[] { new WTaskQueue.Task { name = curSceneId, action = InitControllers } });

        void InitControllers()
        {
            _isInitializing = true;
            foreach (var controller in FindObjectsOfType<MonoBehaviour>().OfType<ISceneController>().ToList())
                controller.InitSceneController(this);
            _isInitializing = false;
            OnStart();
        }

        void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus) OnFocus?.Invoke(true);
            else OnUnfocus?.Invoke(false);
        }

        void OnDestroy()
        {
            if (Inst == this) Inst = null;
        }

        public T GetController<T>() where T : class => Engine != null ? Engine.GetManager<T>() : null;

        public T GetSceneController<T>() where T : class =>
            FindObjectsOfType<MonoBehaviour>().OfType<T>().FirstOrDefault();

        public WLevelSettings GetCurrentLevelSettings() => levelSettings;

        /// <summary>
        /// The scene starts with focus once every scene controller is initialised; a call made
        /// during their initialisation takes effect after it.
        /// </summary>
        public void OnStart()
        {
            if (_isInitializing || _isStarted) return;
            _isStarted = true;
            OnFocus?.Invoke(true);
        }

        public void LoadScene(string sceneId, float delay = 0f)
        {
            if (delay > 0f)
                StartCoroutine(LoadAfter(sceneId, delay));
            else
                SceneManager.LoadScene(sceneId);
        }

        public void StartScene(string sceneId, string tag)
        {
            _nextSceneTag = tag;
            LoadScene(sceneId);
        }

        IEnumerator LoadAfter(string sceneId, float delay)
        {
            yield return new WaitForSeconds(delay);
            SceneManager.LoadScene(sceneId);
        }
    }
}
