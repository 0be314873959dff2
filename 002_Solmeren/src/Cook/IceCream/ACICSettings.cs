/*
 * Runs a settings overlay for the ice cream scene, and Init must run before anything else. Init
 * hides the object, keeps the camera and the background's authored alpha, and fetches the system,
 * audio controller and task queue. It also binds both toggles to the system's sound flags. Show
 * and Hide drive the shared tween Move in opposite directions.
 */
using UnityEngine;
using Evdenex.Core;
using UnityEngine.UI;
using Evdenex.Tasks;
using System;
using Evdenex.Generic;
using Evdenex;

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
	    float _bgAlpha;

        public void ResetGame()
        {
	        _sys.ResetGame();

	        // The menu load is queued after the system reset has already run.
	        _sceneLoader.EnqueueTask("Reset game", () => {
				SceneStarter.LoadScene(ACICConstants.SceneMenu);
			});
        }

        public void Show()
        {
			gameObject.SetActive(true);

			// The control point equals the start, so the panel rises from one screen height below
			// and eases into place while the background fades in to its alpha from the scene.
			Move(new Vector2(0f, -Screen.height), new Vector2(0f, -Screen.height), new Vector2(0f, 0f), 0, _bgAlpha);

	        PlayTapSfx();
        }

        public void Hide()
        {
			// The control point equals the end, so the panel drops one screen height while the
			// background fades to zero. Deactivation waits for the tween to finish.
			Move(new Vector2(0f, 0f), new Vector2(0f, -Screen.height), new Vector2(0f, -Screen.height), bg.color.a, 0, () => {
				gameObject.SetActive(false);
			});

	        // Settings are saved at once, before the slide-out ends.
	        Save();
        }

        public void Init(ISceneStarter sceneStarter, Camera renderCamera)
        {
			gameObject.SetActive(false);

	        _cam = renderCamera;
	        // This is read before any Move changes it, so Show can fade back to it after Hide set
	        // zero.
	        _bgAlpha = bg.color.a;
            SceneStarter = sceneStarter;

	        _sys = sceneStarter.GetController<ACICSystem>();
	        _sfxManager = ISceneAudioController.FindAudioController();
	        _sceneLoader = Singleton<WTaskQueue>.Inst;

	        btnSfx.Init(_sys.IsSfxOn.Value);
	        // Each change writes straight into the system flag and is stored only when Hide saves.
	        btnSfx.IsEnable.Subscribe((flag) => {
		        _sys.IsSfxOn.Value = flag;
			});

	        btnBgm.Init(_sys.IsBgmOn.Value);
	        btnBgm.IsEnable.Subscribe((flag) => {
		        _sys.IsBgmOn.Value = flag;
			});
		}

		void Move(Vector2 fromPos, Vector2 controlPos, Vector2 toPos, float fromAlpha, float toAlpha, Action onDone = null)
		{
			void Done()
			{
				panel.anchoredPosition = toPos;
				bg.color = bg.color.SetAlpha(toAlpha);

				if (onDone != null) onDone();
			}

			LeanTween.value(gameObject, t => {
				// This is a quadratic Bezier built from nested lerps. For Show at t = 0.5 with
				// height H, the inner points are (0,-H) and (0,-H/2), giving (0,-3H/4).
				var pos = Vector2.Lerp(Vector2.Lerp(fromPos, controlPos, t), Vector2.Lerp(controlPos, toPos, t), t);

				panel.anchoredPosition = pos;
				bg.color = bg.color.SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, t));
			}, 0f, 1f, .25f)
			.setOnComplete(() => {
				Done();
			}).setOnCompleteOnStart(false)
			.setEase(LeanTweenType.easeOutExpo);
		}

	    void PlayTapSfx()
	    {
		    _sfxManager.Play(ACICConstants.SfxTap);
	    }

	    void Save()
	    {
		    _sys.SaveSettings();
	    }

	    void Update()
	    {
	    }

    }
}
