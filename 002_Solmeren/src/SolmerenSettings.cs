/*
 * Persists sound, music and language choices as JSON and connects them to a settings panel. The
 * engine calls InitSystem first, which loads settings.json or falls back to sound and music on
 * with language "en". StartSystem then applies the saved language, hands itself to the view and
 * hooks the settings button to open the panel. The view builds toggle and language buttons from
 * the saved values, and each user change flows back through the controller's setters, which write
 * the file at once and then notify listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Evdenex;
using Evdenex.Core;
using Evdenex.Generic;
using Evdenex.Serialization;
using Evdenex.UI;

namespace Solmeren
{
	public class SolmerenSettings : MonoBehaviour, ISystem
	{
		public SolmerenSettingsView view;
		public string sfxTap;
		public Button btnSettings;

		public string SavePath => "settings.json";

		public Action<bool> OnChangeSfx { get; set; }

		public Action<bool> OnChangeBgm { get; set; }

		public WEngine Engine { get; private set; }

		public WLocaleSystem LocaleSystem { get; private set; }

		public ISceneAudioController Sfx { get; private set; }

		public bool IsSfxOn
		{
			get => _saveModel.sfxOn;
			// Writes to disk on every change; because the tap sound checks IsSfxOn after the
			// store, turning sound off is silent while turning it on plays a tap.
			set { _saveModel.sfxOn = value; Save(); OnSfxChanged(value); }
		}

		public bool IsBgmOn
		{
			get => _saveModel.bgmOn;
			set { _saveModel.bgmOn = value; Save(); OnBgmChanged(value); }
		}

		public string Language
		{
			get => _saveModel.lang;
			// LocaleSystem is null before StartSystem or when the engine has no locale manager,
			// and then only the saved value changes.
			set { _saveModel.lang = value; Save(); LocaleSystem?.SetLang(value); }
		}

		protected SaveModel _saveModel;

		private IDataSerializer _serializer;

		public void Save()
		{
			_serializer.Save(_saveModel, SavePath);
		}

		public void Show()
		{
			view.Show(true);
		}

		public void Hide()
		{
			view.Show(false);
		}

		/// <summary>
		/// Must run before StartSystem and before any property is read, since _saveModel and
		/// _serializer are null until then.
		/// </summary>
		public virtual void InitSystem()
		{
			_serializer = new WJsonSerializer();
			_saveModel = _serializer.Exists(SavePath)
				? _serializer.Load<SaveModel>(SavePath)
				: new SaveModel { sfxOn = true, bgmOn = true, lang = "en" };
		}

		public virtual void StartSystem(WEngine gameEngine)
		{
			Engine = gameEngine;
			LocaleSystem = gameEngine.GetManager<WLocaleSystem>();
			Sfx = ISceneAudioController.FindAudioController();
			// Applies the loaded language before the view reads Language to pick which language
			// button starts checked.
			LocaleSystem?.SetLang(Language);
			view.InitView(this);
			// Only opening is wired here; closing goes through the view's Hide or Show(false).
			btnSettings.onClick.AddListener(Show);
		}

		public virtual void UpdateSystem(float dt)
		{
			view.UpdateView(dt);
		}

		private void PlayTapSound()
		{
			// Sfx may be null when no audio controller was found, and then nothing plays.
			if (IsSfxOn)
				Sfx?.Play(sfxTap);
		}

		private void OnSfxChanged(bool flag)
		{
			OnChangeSfx?.Invoke(flag);
			PlayTapSound();
		}

		private void OnBgmChanged(bool flag)
		{
			OnChangeBgm?.Invoke(flag);
			PlayTapSound();
		}

		[Serializable]
		public class SaveModel
		{
			public bool sfxOn;
			public bool bgmOn;
			public string lang;
		}
	}

	public class SolmerenSettingsBtnLanguage : WTappableUI
	{
		public string id;
		public Image imgCheck;
		public WObservable<bool> IsSelected { get; private set; }

		public void InitBtnToggle(Camera c, bool defaultState)
		{
			InitTappable(c);
			IsSelected = new WObservable<bool>(OnSelectedChanged, defaultState);
			// Applies the starting state to the check image directly at setup.
			OnSelectedChanged(defaultState);
			OnClickAction = OnTapped;
		}

		private void OnSelectedChanged(bool flag)
		{
			imgCheck.gameObject.SetActive(flag);
		}

		private void OnTapped(PointerEventData a)
		{
			// A tap only ever selects; deselection comes from the view clearing the other buttons.
			IsSelected.Value = true;
		}
	}

	[RequireComponent(typeof(Image))]
	public class SolmerenSettingsBtnToggle : WTappableUI
	{
		public Sprite sprOn;
		public Sprite sprOff;

		private Image _img;

		public WObservable<bool> IsOn { get; private set; }

		public void InitBtnToggle(Camera c, bool defaultState)
		{
			InitTappable(c);
			_img = GetComponent<Image>();
			IsOn = new WObservable<bool>(_ => Refresh(), defaultState);
			Refresh();
			OnClickAction = OnTapped;
		}

		private void Refresh()
		{
			_img.sprite = IsOn.Value ? sprOn : sprOff;
		}

		private void OnTapped(PointerEventData a)
		{
			// Turning on to off, for example, swaps the image to sprOff and, through the listener
			// the view adds, sets the controller's flag.
			IsOn.Value = !IsOn.Value;
		}
	}

	public class SolmerenSettingsView : MonoBehaviour
	{
		public CanvasGroup canvasGroup;
		public RectTransform panel;

		public SolmerenSettingsBtnToggle btnSfx;
		public SolmerenSettingsBtnToggle btnBgm;

		public string urlPrivacyPolicy;

		private SolmerenStoreSystem _store;
		private SolmerenSettings _controller;

		private List<SolmerenSettingsBtnLanguage> _btnLanguages;
		public Action<bool> OnStartShow { get; set; }

		public Action<bool> OnEndShow { get; set; }

		public bool IsAnimating => _panel.IsAnimating;

		private SolmerenTweenPanel _panel;

		public void PrivacyPolicy()
		{
			Application.OpenURL(urlPrivacyPolicy);
		}

		public void RestorePurchase()
		{
			_store.RestorePurchase();
		}

		public void Hide()
		{
			Show(false);
		}

		/// <summary>
		/// OnStartShow fires right away; OnEndShow and then onDone fire only when the panel's
		/// transition callback runs.
		/// </summary>
		public void Show(bool flag, Action onDone = null)
		{
			OnStartShow?.Invoke(flag);
			_panel.Show(flag, () =>
			{
				OnEndShow?.Invoke(flag);
				onDone?.Invoke();
			});
		}

		public SolmerenSettingsView InitView(SolmerenSettings controller)
		{
			_controller = controller;
			_store = controller.Engine.GetManager<SolmerenStoreSystem>();
			_panel = new SolmerenTweenPanel(canvasGroup, panel);
			btnSfx.InitBtnToggle(Camera.main, controller.IsSfxOn);
			btnSfx.IsOn.AddListenerOnce(OnSfxToggled);
			btnBgm.InitBtnToggle(Camera.main, controller.IsBgmOn);
			btnBgm.IsOn.AddListenerOnce(OnBgmToggled);
			// Passing true also collects language buttons on inactive children.
			_btnLanguages = new List<SolmerenSettingsBtnLanguage>(GetComponentsInChildren<SolmerenSettingsBtnLanguage>(true));
			_btnLanguages.ForEach(OnLanguageButtonInit);
			// The panel starts transparent and inactive until Show is called.
			canvasGroup.alpha = 0;
			canvasGroup.gameObject.SetActive(false);
			return this;
		}

		public void UpdateView(float dt)
		{
			_panel.Update(dt);
		}

		private void OnSelectedLang(SolmerenSettingsBtnLanguage btnLanguage)
		{
			_controller.Language = btnLanguage.id;
			// Leaves only the tapped button checked: with "en" and "fr", tapping "fr" keeps "fr"
			// true and sets "en" false, hiding its check image.
			_btnLanguages.ForEach(b => b.IsSelected.Value = b == btnLanguage);
		}

		private void OnLanguageButtonInit(SolmerenSettingsBtnLanguage lb)
		{
			// Only a button whose id equals the saved language starts checked; if none match, none
			// is.
			lb.InitBtnToggle(Camera.main, lb.id == _controller.Language);
			lb.IsSelected.AddListenerOnce(flag =>
			{
				// Reacts only to selection, so the false values written while clearing other
				// buttons leave the language alone.
				if (flag) OnSelectedLang(lb);
			});
		}

		private void OnSfxToggled(bool flag)
		{
			_controller.IsSfxOn = flag;
		}

		private void OnBgmToggled(bool flag)
		{
			_controller.IsBgmOn = flag;
		}
	}

}
