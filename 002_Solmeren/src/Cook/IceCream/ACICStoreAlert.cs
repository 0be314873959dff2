/*
 * Shows a short store message that drifts upward while fading out, then deactivates itself.
 * SetText returns the alert so calls chain into Show.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using Evdenex.Chrono;
using Evdenex.Core;

namespace Solmeren.Cook.IceCream
{
	public class ACICStoreAlert : MonoBehaviour
	{
		public TMP_Text txt;

		public ACICStoreAlert SetText(string text)
		{
			txt.SetText(text);
			return this;
		}
		
		public void Show()
		{
			gameObject.SetActive(true);
			txt.alpha = 1f;
			// Calling Show again restarts the fade, because FadeOut stops any running coroutine
			// first.
			ObservableTimer.Schedule(0f, FadeOut);
		}

		public void Init(WEngine engine) =>
			_sfx = engine.GetManager<IGlobalAudioManager>();

		private void FadeOut()
		{
			StopAllCoroutines();
			StartCoroutine(Fade());
		}

		private IEnumerator Fade()
		{
			// After a 1 second hold, each 0.15 s step lowers alpha by 0.2 and raises the alert by
			// 7.2 units. Five steps reach zero, about 1.6 s and 36 units in all, and the 0.001
			// threshold absorbs float rounding.
			var fadeOut = 1f;
			var from = transform.localPosition;
			yield return new WaitForSeconds(1f);
			while (true)
			{
				fadeOut -= 0.2f;
				transform.localPosition += new Vector3(0f, 7.2f, 0f);
				txt.alpha = fadeOut;
				if (fadeOut <= 0.001f)
				{
					transform.localPosition = from;
					QuitSelfNow();
					yield break;
				}
				yield return new WaitForSeconds(0.15f);
			}
		}

		private void QuitSelfNow()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Pins the world x position to 0 on every frame.
		/// </summary>
		private void Update()
		{
			var pos = transform.position;
			pos.x = 0f;
			transform.position = pos;
		}
		
		private IGlobalAudioManager _sfx;
	}
}
