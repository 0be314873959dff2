namespace Solmeren.Cook
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using Evdenex.Core;
	using Evdenex.Generic;

	public class SolmerenCookOven
		: MonoBehaviour, IPointerClickHandler
	{
		public SolmerenCookHudRadialProgress timer;
		public SpriteRenderer srBody, srOpen, srClose, srBaking;
		public string sfxBakeStart, sfxBakeDone;
		SolmerenCookPulser _pulser;
		ISceneAudioController _sfx;
		ISolmerenCookGameController _gc;

		public SolmerenCookOvenModel Model { get; private set; }
		public WObservable<bool> IsOpen { get; private set; } = new WObservable<bool> ();
		public Action OnStart { get; set; }

		public Action OnBaked { get; set; }

		public void OnPointerClick (PointerEventData ed)
		{
			// Derives the timer fill from the progress ratio. The divisor is floored
			// at 0.001 so a zero cookTime cannot divide by zero.
			var level = Mathf.Abs (Model.currentCookTime /
				Mathf.Max (Model.cookTime, 0.001f));
			level = Mathf.Clamp01 (level);
			timer.Show (level, 1f);
			Bake ();
		}

		public virtual void Init (ISolmerenCookGameController gc, SolmerenCookOvenModel model)
		{
			_gc = gc;
			Model = model;
			// The value is set before subscribing. Whether the handler runs right away depends on
			// WObservable.
			IsOpen.Value = true;
			IsOpen.Subscribe (v => {
				// A closed oven collapses to zero width on x.
				transform.localScale = new Vector3 (v ? 1f : 0f, 1, 1);
				srClose.enabled = !IsOpen.Value;
				srOpen.enabled = !srClose.enabled;
				// Opening again means the bake is over.
				if (IsOpen.Value && !Model.baked) {
					Model.baked = true;
					OnBaked?.Invoke ();
				}
			});
			RenderSprite (srBody, "Artworks/Cook/Bakery/Oven/body");
			RenderSprite (srOpen, "Artworks/Cook/Bakery/Oven/open");
			RenderSprite (srClose, "Artworks/Cook/Bakery/Oven/close");
		}

		void Bake ()
		{
			// A bake only starts while the model is marked baked.
			if (!Model.baked)
				return;
			Model.baked = false;
			Model.currentCookTime = 0f;
			IsOpen.Value = false;
			_sfx?.Play (sfxBakeStart);
			OnStart?.Invoke ();
		}

		void RenderSprite (SpriteRenderer sr, string path)
		{
			var pic = Extensions.GetSprite (path);
			sr.sprite = pic;
			Extensions.FitSprite (sr);
		}

		void Update ()
		{
			if (null == _sfx) {
				// The audio source is looked up lazily because the controller may not be ready at
				// Init.
				_sfx = ISceneAudioController.FindAudioController ()?.GetSource ("COOK-SFX");
			}
			// The bake runs its cooking time, held while the level is paused, then the oven opens on
			// the baked products.
			if (Model == null || Model.baked || _gc.IsPaused.Value)
				return;
			Model.currentCookTime += Time.deltaTime;
			timer.Show (Mathf.Clamp01 (Model.currentCookTime / Mathf.Max (Model.cookTime, 0.001f)), 1f);
			if (Model.currentCookTime >= Model.cookTime) {
				IsOpen.Value = true;
				_sfx?.Play (sfxBakeDone);
			}
		}
	}
}
