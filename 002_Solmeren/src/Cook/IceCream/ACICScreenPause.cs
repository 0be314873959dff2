using Evdenex.Chrono;
using Evdenex.Core;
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
            _gc.BackOut();
        }

        public void ToHome()
        {
            PlayTapSfx();
            _gc.BackOut();
        }

        /// <summary>
        /// Toggles visibility and pauses the controller while it shows.
        /// </summary>
        public void Show(bool flag)
        {
            gameObject.SetActive(flag);

            // The tween panel is made on first use and then kept.
            _tw ??= new SolmerenTweenPanel(cg, panel);
            _tw.Show(flag);

            if (flag) _gc.Pause(); else _gc.Resume();
        }

        public void Init(ACICGameController gc)
        {
            _gc = gc;

            cg = GetComponent<CanvasGroup>();

            var settings = WEngine.Ins.GetManager<ACICSystem>();
            // Both toggles store the flag they receive in the saved settings.
            btnSfx.Init(settings.IsSfxOn.Value);
            btnSfx.IsEnable.Subscribe((flag) =>
            {
                settings.IsSfxOn.Value = flag;
            });
            btnBgm.Init(settings.IsBgmOn.Value);
            btnBgm.IsEnable.Subscribe((flag) =>
            {
                settings.IsBgmOn.Value = flag;
            });
        }

        void PlayTapSfx()
        {
            // The sound manager is taken lazily from the scene the first time a tap
            // sound is needed.
            _sfxManager = _sfxManager ?? ISceneAudioController.FindAudioController();
            _sfxManager.Play(ACICConstants.SfxTap);
        }

        void Update()
        {
            _tw?.Update(Time.deltaTime);
        }
    }
}
