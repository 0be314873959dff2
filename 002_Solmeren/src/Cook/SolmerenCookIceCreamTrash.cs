/*
 * Animates the ice cream trash bin: it grows in, then a bounds sprite pulses. Throwing something
 * away bumps the bin up, plays a sound and settles it back. Init must run first, because it
 * records the resting x position and scale that every later tween returns to. Each settle restarts
 * the pulse and keeps its handle, so the next Hide can stop it.
 */
namespace Solmeren.Cook
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using Evdenex.Core;
	using Evdenex.Tween;

	public class SolmerenCookIceCreamTrash
		: MonoBehaviour, IPointerClickHandler
	{
		public string sfxTrashed;
		public SpriteRenderer srBounds;

		SolmerenCookIceCreamController _gc;
		WPingPong _pingPong;
		float _initScale;
		ISceneAudioController _sfx;
		float _initX;

		public virtual void OnTrash (Action onDone = null)
		{
			var targetScale = 1.25f;
			transform.LocalScaleTween ((t) => {
				// Lerps from the resting scale to 1.25 over 0.1 seconds.
				var s = (targetScale - _initScale) * t + _initScale;
				transform.localScale = new Vector3 (s, s, 1.0f);
			}, () => {
				Hide (() => {
					Pulse (null);
				});
				// onDone fires as soon as Hide starts, not after the settle tween ends.
				onDone?.Invoke ();
			}).Play (this, 0.1f);
			// _sfx is only set in Update, so a trash before the first frame plays no sound.
			_sfx?.Play (sfxTrashed);
		}

		public virtual void Init (SolmerenCookIceCreamController gc)
		{
			_initX = transform.localPosition.x;
			_initScale = transform.localScale.x;
			_gc = gc;
			Show (() => Pulse (null));
		}

		public void Show (Action onDone = null)
		{
			var targetScale = 1.15f;
			transform.LocalScaleTween ((t) => {
				var s = _initScale + t * (targetScale - _initScale);
				transform.localScale = new Vector3 (s, s, 1.0f);
			}, onDone).Play (this, 0.2f);
		}

		public void Hide (Action onDone = null)
		{
			// Relies on _pingPong having been set by an earlier Pulse, which Init starts 0.2
			// seconds after Show begins.
			_pingPong.Reset ().Pause (true);
			var targetScale = _initScale;
			var targetPos = new Vector3 (_initX, 0.9f, 0.0f);
			transform.LocalMoveTween (transform.localPosition,
				targetPos).Play (this, 0.35f);
			transform.LocalScaleTween ((t) => {
				// Interpolates from scale 1 to the resting scale, while the position moves to y
				// 0.9 over the same 0.35 seconds.
				var s = (targetScale - 1f) * t + 1f;
				transform.localScale = new Vector3 (s, s, 1.0f);
			}, onDone).Play (this, 0.35f);
		}

		void Pulse (Action onDone)
		{
			srBounds.transform.localScale = 0.0f * Vector3.one;
			var targetScale = 0.4f;
			// Grows srBounds from 0 to 0.4 over 0.5 seconds. The returned handle is kept for Hide.
			_pingPong = srBounds.transform.LocalScaleTween ((t) => {
				var s = t * targetScale;
				srBounds.transform.localScale = new Vector3 (s, s, 1.0f);
			}, onDone).Play (this, 0.5f);
		}

		public void OnPointerClick (PointerEventData ed)
		{
			// With nothing started on the station there is nothing to throw away.
			if (_gc.iceCream.HasCone || _gc.iceCream.HasCream || _gc.iceCream.HasTopping)
				_gc.OnTrashIceCream ();
		}

		void Update ()
		{
			// Looks up the audio source on each frame until it is found.
			if (null == _sfx) {
				_sfx = ISceneAudioController.FindAudioController ()?.GetSource ("COOK-SFX-ICECREAM");
			}
		}
	}
}
