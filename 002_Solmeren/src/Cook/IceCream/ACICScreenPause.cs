using Evdenex.Chrono;
using Evdenex.Forms;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    public class ACICScreenPause : MonoBehaviour
    {
        public CanvasGroup cg;
        public RectTransform panel;

        public ACICSettingsBtnToggle btnSfx;
        public ACICSettingsBtnToggle btnBgm;

        ACICGameController _gc;
        ISceneAudioController _sfxManager;
        SolmerenTweenPanel _tw;

        public void MoreGames()
        {
            PlayTapSfx();
            _gc.GoToScene(_gc.scenes.dots[1].GetComponent<ACIFSceneDot>().Id);
        }

        public void ToHome()
        {
            PlayTapSfx();
            _gc.Quit();
        }

        /// <summary>
        /// Toggles visibility and tells the controller whether a popup is open.
        /// </summary>
        public void Show(bool flag)
        {
            gameObject.SetActive(flag);

            // The tween panel is fetched on first use and then kept.
            _tw ??= GetComponent<SolmerenTweenPanel>();
            _tw.Show(flag);

            _gc.IsPopupStat = flag;
        }

        public void Init(ACICGameController gc)
        {
            _gc = gc;

            cg = GetComponent<CanvasGroup>();

            var settings = _gc.SettingProvider;
            // Both toggles ignore the flag they receive and flip the stored setting, then update
            // the sprite from the new value.
            btnSfx.Init((flag) =>
            {
                settings.Sfx.IsEnabled = !settings.Sfx.IsEnabled;
                btnSfx.SetSprite(settings.Sfx.IsEnabled);

            });
            btnBgm.Init((flag) =>
            {
                settings.Bgm.IsEnabled = !settings.Bgm.IsEnabled;
                btnBgm.SetSprite(settings.Bgm.IsEnabled);
            });
        }

        void PlayTapSfx()
        {
            // The sound manager is taken lazily from the current controller the first time a tap
            // sound is needed.
            _sfxManager = _sfxManager ?? ACIceCreamBaseGameController.CurrentController?.SfxManager;
            _sfxManager.GetEffect(4, 0.75f)?.Play();
        }

        void Update()
        {
        }
    }
}
