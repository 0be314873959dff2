using UnityEngine;
using Evdenex.Core;
using UnityEngine.UI;
using Evdenex.Tasks;
using System;
using Evdenex.Extension;
using Solmeren.Cook.CookFever;
using Evdenex.Generic;
using Evdenex.Observable;
using Evdenex.Context;

namespace Solmeren.Cook.IceCream
{
    public class ACICSettings : MonoBehaviour
    {
        public ISceneStarter SceneStarter { get; private set; }
        public Image bg;
        public RectTransform panel;
        public ACICSettingsBtnToggle btnSfx;
	    public ACICSettingsBtnToggle btnBgm;
	    ACICSystem _sys;
	    ISceneAudioController _sfxManager;
		public bool IsAnimating => panel.LeanIsTweening();

        Camera _cam;
	    public Rect PanelRect => panel.GetWorldRect(_cam);

        WTaskQueue _sceneLoader;
	    SolmerenCookNotif _notif;

        public void ResetGame()
        {
	        // Progress is reset before the menu reload is queued so the reloaded scene reads the
	        // reset state.
	        _sys.SetDayZero();

	        _sceneLoader.EnqueueTask("Reset game", () => {
				LCacheIceCream.Instance.gameManager.LoadScene(eAcit4SceneName.Menu);
			});
        }

        public void Show()
        {
			gameObject.SetActive(true);

			// The control point equals the start, so the panel rises from one screen height below
			// and eases into place while the background fades in to its current alpha.
			Move(new Vector2(0f, -Screen.height), new Vector2(0f, -Screen.height), new Vector2(0f, 0f), 0, bg.color.a);

	        PlayTapSfx();
        }

        public void Hide()
        {
			// Reversed path: the panel drops off screen, and it is deactivated only after the
			// tween completes so the slide stays visible.
			Move(new Vector2(0f, 0f), new Vector2(0f, -Screen.height), new Vector2(0f, -Screen.height), bg.color.a, 0, () => {
				gameObject.SetActive(false);
			});

	        // Saving runs when hiding starts, not after the animation finishes.
	        Save();
        }

        public void Init(ISceneStarter sceneStarter, Camera renderCamera)
        {
			// Starts hidden; Show activates the object before animating.
			gameObject.SetActive(false);

	        _cam = renderCamera;
            SceneStarter = sceneStarter;

	        _sys = LCacheIceCream.Instance.gameManager._system;
	        _sfxManager = LCacheIceCream.Instance.gameManager.sfxManager;
	        _sceneLoader = LCacheIceCream.Instance.gameManager._sceneLoader;

	        btnSfx.Init(_sys.IsSfxEnabled);
	        btnSfx.IsEnable.Subscribe((flag) => {
		        _sys.SetSfx(flag);
			});

	        btnBgm.Init(_sys.IsBgmEnabled);
	        btnBgm.IsEnable.Subscribe((flag) => {
		        _sys.SetBgm(flag);
			});
		}

		void Move(Vector2 fromPos, Vector2 controlPos, Vector2 toPos, float fromAlpha, float toAlpha, Action onDone = null)
		{
			void Done()
			{
				// Snaps to the exact end values so the last eased frame cannot leave the panel
				// short of its target.
				panel.anchoredPosition = toPos;
				bg.color = bg.color.WithAlpha(toAlpha);

				if (onDone != null) onDone();
			}

			LeanTween.value(gameObject, t => {
				// Quadratic Bezier through the control point built from nested lerps.
				var pos = Vector2.Lerp(Vector2.Lerp(fromPos, controlPos, t), Vector2.Lerp(controlPos, toPos, t), t);

				panel.anchoredPosition = pos;
				bg.color = bg.color.WithAlpha(Mathf.Lerp(fromAlpha, toAlpha, t));
			}, 0f, 1f, .25f)
			.setOnComplete(() => {
				Done();
			}).setOnCompleteOnStart(true)
			.setEase(LeanTweenType.easeOutExpo);
		}

	    void PlayTapSfx()
	    {
		    _sfxManager.PlayMenuSfx(SfxManagerMenuIceCream.Type.MenuTap);
	    }

	    void Save()
	    {
		    CacheIceCream.Instance.PlayerData.ToFile();
	    }

	    void Update()
	    {
	    }

    }
}
