using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex;
using Evdenex.Tween;
using Evdenex.Utilities;

namespace Solmeren {
	[RequireComponent(typeof(RectTransform))]
	public class SolmerenIconMoreGames : MonoBehaviour, IPointerClickHandler {
		[Serializable]
		public class AppModel {
			public string id;
			public string desc;
			public Sprite sprite;
			public string iosUrl;
			public string googleUrl;
			public string webUrl;
			public string Url {
				get {
					var url = googleUrl;
#if UNITY_IOS
				url = iosUrl;
#endif
					if (Application.platform != RuntimePlatform.IPhonePlayer &&
						Application.platform != RuntimePlatform.Android &&
						!string.IsNullOrEmpty(webUrl))
						url = webUrl;
					return url;
				}
			}
		}

		public List<AppModel> models;
		public Image imgIcon;
		public TMP_Text txtDesc;
		public TMP_Text txtAd;
		public AppModel CurModel {
			get {
				if (_curModelIdx < 0) return null;
				return models[Math.Min(_curModelIdx, models.Count - 1)];
			}
		}
		public float durationMove = 0.73f;
		public float durationFade = 100f;
		public float delayShowNext = 100f;

		RectTransform _rt;
		WBezierCurve _bezier;
		WSmoothPingPong _twShake;
		int _curModelIdx;
		ObservableTimer _delayer;
		public void Show(bool flag, Action onDone = null) {
			_rt.localPosition = Vector3.zero;
			if (flag) {
				_rt.gameObject.SetActive(true);
				return;
			}
			if (_bezier != null) {
				_rt.gameObject.SetActive(false);
				return;
			}
			var cp = _rt.anchoredPosition;
			var controlPoint = WUtils.GetBezierMedPoint(cp, new Vector2(0, -(cp.y + _rt.sizeDelta.y)), true);
			var distance = Vector2.Distance(controlPoint, cp);
			_bezier = new WBezierCurve(cp, controlPoint, new Vector2(0, -(cp.y + _rt.sizeDelta.y)), distance / 250f);
			_bezier.onAct = pos => {
				txtDesc.alpha = Mathf.Clamp01(txtDesc.alpha - 0.025f);
				_rt.anchoredPosition = pos;
			};
			_bezier.onFinish = () => {
				_rt.gameObject.SetActive(false);
				_bezier = null;
				onDone?.Invoke();
			};
			_bezier.Start();
		}

		public void OnPointerClick(PointerEventData ed) {
			if (models[_curModelIdx].Url.IsEmpty())
				return;
			Application.OpenURL(models[_curModelIdx].Url);
			ISceneAudioController.FindAudioController()?.Play("ButtonClick");
		}

		public SolmerenIconMoreGames Init(ISceneStarter sceneStarter) {
			_rt = transform as RectTransform;
			txtAd.text = "AD";
			Render();
			_twShake = new WSmoothPingPong(0f) { duration = 2f };
			sceneStarter.OnFocus += pos => {
				_twShake.Stop();
				if (_delayer != null) {
					_delayer.Cancel();
					_delayer = null;
				}
				if (_rt.gameObject.activeSelf)
					Render();
				if (models.Count > 1)
					_delayer = ObservableTimer.Schedule(delayShowNext, ScheduleAutoNext);
			};
			sceneStarter.OnUnfocus += flag => {
				_delayer?.Cancel();
			};
			return this;
		}

		void ScheduleAutoNext() {
			SetNextModel();
			_delayer = ObservableTimer.Schedule(delayShowNext, ScheduleAutoNext);
		}

		public void Refresh() => Render();

		void Render() {
			var appModel = CurModel;
			imgIcon.sprite = appModel.sprite;
			txtDesc.text = appModel.desc.Replace(" ", "").ToUpper();
		}

		void SetNextModel() {
			_curModelIdx = WUtils.NextIndex(models, _curModelIdx, 1);
			var cg = GetComponent<CanvasGroup>();
			var descGroup = txtDesc.gameObject.GetOrAddComponent<CanvasGroup>();
			descGroup.alpha = 0;
			WTween.For(new WAnimStruct(durationFade, delegate {
				return Mathf.Clamp01(1 - cg.alpha / 1);
			}))
			.Then(new WAnimStruct(durationFade, delegate {
				Render();
				descGroup.alpha = 0;
				return Mathf.Clamp01(cg.alpha / 1);
			}))
			.Then(new WAnimStruct(durationFade, delegate {
				return Mathf.Clamp01(descGroup.alpha - 0.0125f);
			}))
			.Play(progress => { cg.alpha = progress; }, delegate {
				cg.alpha = 1;
				descGroup.alpha = 1;
				txtDesc.alpha = 1;
			});
		}

		void Shake() {
			var sp = _twShake.Progress;
			var cp = new Vector2(0f, 0f);
			var offset = UnityEngine.Random.insideUnitCircle * 5f;
			var curPos = WUtils.Lerp(cp, cp + offset, sp);
			_rt.anchoredPosition = curPos;
		}

		void Update() {
			if (_twShake == null) return;
			Shake();
			_twShake.Update(Time.deltaTime);
			_bezier?.Update(Time.deltaTime);
		}
	}
}
