/*
 * Slides one store panel on or off screen while fading its CanvasGroup through an InOutCubic
 * tween; a per-panel delay lets the panels stagger.
 */
using System;
using UnityEngine;
using Evdenex.Core;
using Evdenex.Tween;

namespace Solmeren.Cook.IceCream
{
	[RequireComponent(typeof(CanvasGroup))]
	public class ACICStorePanelAnim : MonoBehaviour
	{
		public float delay;
		public float duration = 0.3f;

		public bool IsAnimating { get; private set; }

		public void Show(Action onDone = null) =>
			Animate(transform.localPosition, Vector3.zero,
				1, onDone);

		public void Hide(Action onDone = null) =>
			Animate(transform.localPosition, new Vector3(0, Screen.height * -1),
				0, onDone);

		/// <summary>
		/// Starts one screen height below the origin and fully transparent, which is where Hide
		/// leaves it.
		/// </summary>
		public void Init()
		{
			_cg = GetComponent<CanvasGroup>();
			transform.localPosition = new Vector3(0, Screen.height * -1);
			_cg.alpha = 0f;
		}

		private void Animate(
			Vector2 fromPos, Vector2 toPos, float toAlpha,
			Action onDone = null)
		{
			// Showing always fades up from 0, while hiding fades from the current alpha.
			// IsAnimating clears and onDone runs when the tween ends.
			IsAnimating = true;
			if (toAlpha > 0f)
				_cg.alpha = 0f;

			var fromAlpha = _cg.alpha;
			WTween.Run(t =>
			{
				t = WTween.Ease(Easing.InOutCubic, t);
				transform.localPosition = Vector2.Lerp(fromPos, toPos, t);
				_cg.alpha = Mathf.Lerp(fromAlpha, toAlpha, t);
			}).Duration(duration).SetDelay(delay).OnEnd(() =>
			{
				IsAnimating = false;
				if (onDone != null)
					onDone();
			}).Start(this);
		}

		private CanvasGroup _cg;
	}
}
