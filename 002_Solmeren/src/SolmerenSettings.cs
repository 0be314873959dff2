using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Evdenex;
using Evdenex.Core;
using Evdenex.Audio;
using Evdenex.Generic;
using Evdenex.Serialization;
using Evdenex.UI;

namespace Solmeren
{
	/// <summary>
	/// Holds the player's sound, music and language choices and drives the settings view.
	/// </summary>
	public class SolmerenSettings : MonoBehaviour, ISystem
	{
		public SolmerenSettingsView view;
		public string sfxTap;
		public Button btnSettings;

		public string SavePath => null;

		public Action<bool> OnChangeSfx { get; set; }

		public Action<bool> OnChangeBgm { get; set; }

		public WEngine Engine { get; private set; }

		public WLocaleSystem LocaleSystem { get; private set; }

		public WSfxManager Sfx { get; private set; }

		public bool IsSfxOn
		{
			get => default(bool);
			set { }
		}

		public bool IsBgmOn
		{
			get => default(bool);
			set { }
		}

		public string Language
		{
			get => null;
			set { }
		}

		protected SaveModel _saveModel;

		private IDataSerializer _serializer;

		public void Save()
		{

		}

		public void Show()
		{

		}

		public void Hide()
		{

		}

		public virtual void InitSystem()
		{

		}

		public virtual void StartSystem(WEngine gameEngine)
		{

		}

		public virtual void UpdateSystem(float dt)
		{

		}

		private void PlayTapSound()
		{

		}

		private void OnSfxChanged(bool a)
		{

		}

		private void OnBgmChanged(bool flag)
		{

		}

		/// <summary>
		/// Marked Serializable so its public fields can go through Unity's serialization; renaming
		/// a field changes the stored key, so saved choices under the old name would no longer load
		/// into it.
		/// </summary>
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

		}

		private void OnSelectedChanged(bool flag)
		{

		}

		private void OnTapped(PointerEventData a)
		{

		}
	}

	/// <summary>
	/// Unity adds an Image when this component is added and won't let the Image be removed while
	/// this component remains, so the toggle always has a graphic to show its on and off sprites.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class SolmerenSettingsBtnToggle : WTappableUI
	{
		/// <summary>
		/// The sprites shown when the toggle is on and when it is off.
		/// </summary>
		public Sprite sprOn;
		public Sprite sprOff;

		private Image _img;

		public WObservable<bool> IsOn { get; private set; }

		public void InitBtnToggle(Camera c, bool defaultState)
		{

		}

		private void Refresh()
		{

		}

		private void OnTapped(PointerEventData a)
		{

		}
	}

	public class SolmerenSettingsView : MonoBehaviour
	{
		/// <summary>
		/// A CanvasGroup sets alpha, interactivity and raycast blocking for every child at once, so
		/// one component covers the whole screen's fade.
		/// </summary>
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

		public bool IsAnimating { get; }

		public void PrivacyPolicy()
		{

		}

		public void RestorePurchase()
		{

		}

		public void Hide()
		{

		}

		public void Show(bool flag, Action onDone = null)
		{

		}

		public SolmerenSettingsView InitView(SolmerenSettings controller)
		{
			return null;
		}

		public void UpdateView(float dt)
		{

		}

		private void OnSelectedLang(SolmerenSettingsBtnLanguage btnLanguage)
		{

		}

		private void OnLanguageButtonInit(SolmerenSettingsBtnLanguage lb)
		{

		}

		private void OnSfxToggled(bool flag)
		{

		}

		private void OnBgmToggled(bool flag)
		{

		}
	}

}
