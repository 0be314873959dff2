using System;
using System.Linq;
using UnityEngine;
using Solmeren.Cook.IceCream;

namespace Evdenex.Core
{
    /// <summary>
    /// Run by WEngine: InitSystem on every system first, then StartSystem, then UpdateSystem
    /// every frame.
    /// </summary>
    public interface ISystem
    {
        void InitSystem();
        void StartSystem(WEngine gameEngine);
        void UpdateSystem(float dt);
    }

    /// <summary>
    /// A component of a scene, started by the scene's ISceneStarter.
    /// </summary>
    public interface ISceneController
    {
        void InitSceneController(ISceneStarter sceneStarter);
    }

    public interface ISceneStarter
    {
        WEngine Engine { get; }
        ISettingsProvider SettingsProvider { get; }
        WState State { get; }
        WAssetService AssetService { get; }
        string sceneTag { get; }
        event Action<bool> OnFocus;
        event Action<bool> OnUnfocus;
        T GetController<T>() where T : class;
        T GetSceneController<T>() where T : class;
        WLevelSettings GetCurrentLevelSettings();
        void OnStart();
        void LoadScene(string sceneId, float delay = 0f);
        void StartScene(string sceneId, string tag);
    }

    public interface ISettingsProvider
    {
        SettingsModel SettingsData { get; }
        event Action<bool> OnToggleMusicChange;
        event Action<bool> OnToggleSfxChange;
        /// <summary>
        /// Raises both toggle events with the current values.
        /// </summary>
        SettingsModel GetDefault();
    }

    public interface ISceneAudioController
    {
        /// <summary>
        /// Plays the named clip once; false when there is no such clip.
        /// </summary>
        bool Play(string name);
        bool Play(string name, bool isLoop, float fadeInFor = 0f);
        /// <summary>
        /// Plays the named clip and hands the source that plays it to onPlay.
        /// </summary>
        void PlayS(string name, Action<AudioSource> onPlay);
        void PauseAll();
        void UnpauseAll();

        /// <summary>
        /// A scene controller plays every source of the scene itself.
        /// </summary>
        ISceneAudioController GetSource(string id) => this;

        static ISceneAudioController FindAudioController() =>
            UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<ISceneAudioController>().FirstOrDefault();
    }

    [Serializable]
    public class WLevelSettings
    {
        public float durationPopUpConfirm = 3f;
        public bool isCustomPopUpConfirm;
        public int fontSizePopUpConfirm = 40;
    }

    /// <summary>
    /// Values kept between scenes and sessions.
    /// </summary>
    public class WState
    {
        public void SaveString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
    }

    public class WAssetService
    {
        public class Error
        {
            public string message;
        }

        public void GetAssetSafe<T>(string path, Action<T> onLoaded, Action<Error> onError) where T : UnityEngine.Object
        {
            var asset = Resources.Load<T>(path);
            if (asset == null)
                onError?.Invoke(new Error { message = $"Asset not found: {path}" });
            else
                onLoaded?.Invoke(asset);
        }
    }

    /// <summary>
    /// One instance per type: the engine's system of that type, else one in the scene, else a new
    /// object kept across scene loads.
    /// </summary>
    public static class Singleton<T> where T : Component
    {
        static T _inst;

        public static T Inst
        {
            get
            {
                if (_inst != null) return _inst;
                _inst = WServices.Get<T>() ?? UnityEngine.Object.FindObjectOfType<T>();
                if (_inst == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _inst = go.AddComponent<T>();
                }
                return _inst;
            }
        }
    }

    public static class WServices
    {
        public static T Get<T>() where T : class => WEngine.Ins != null ? WEngine.Ins.GetManager<T>() : null;
    }
}
