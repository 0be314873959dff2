using TMPro;
using UnityEngine;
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
		
		/// <summary>
		/// Scheduled with zero delay instead of being called directly, so the fade starts on a
		/// later tick.
		/// </summary>
		public void Show() =>
			this.PostDelayed(FadeOut, 0f);

		public void Init(WEngine engine) =>
			_sfx = engine.GetManager<IGlobalAudioManager>();

		private void FadeOut()
		{
			var fadeOut = 1f;
			// Every 0.15 s after the first second, the alert steps up 7.2 units and loses 0.2 of
			// fadeOut; after five steps it quits.
			this.RepeatWhile(t =>
			{
				if (t < 1f)
					return;
                
				fadeOut -= 0.2f;
				transform.localPosition += new Vector3(0f, 7.2f, 0f);
				if (fadeOut <= 0f)
				{
					QuitSelfNow();
					return;
				}
				
				this.RepeatWhile(_ =>
				{
					if (gameObject == null)
						return;
					
					// Drifts back down while snapping the anchored y to whole units.
					transform.localPosition -= new Vector3(0f, 1.2f, 0f);
					transform.GetRT().anchoredPosition =
						new Vector2(0, Mathf.Round(transform.GetRT().anchoredPosition.y));
				}, () => QuitSelfNow());
			}, 0.15f);
		}

		private void Update()
		{
			var pos = transform.position;
			pos.x = 0f;
			transform.position = pos;
		}
		
		private IGlobalAudioManager _sfx;
	}
}
