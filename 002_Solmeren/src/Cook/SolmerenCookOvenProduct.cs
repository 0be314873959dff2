namespace Solmeren.Cook
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;

	public class SolmerenCookOvenProduct
		: MonoBehaviour, IPointerClickHandler
	{
		public SpriteRenderer srBounds, srTarget;
		public string resourcePrefix;
		public SolmerenCookIceCreamController gameController;
		SolmerenCookPulser _pulser;

		public bool IsShowing => gameObject.activeSelf;
		public SolmerenCookOvenProductModel Model { get; private set; }
		public void Show ()
		{
			// Food ids must contain a '-'. The part after the first one is kept, e.g. "x-cake"
			// with prefix "oven" gives "oven_cake". The model keeps its food, so every Show
			// of a shared model gives the same sprite.
			var food = resourcePrefix + "_" + Model.food.Split ('-') [1];
			var path = "Artworks/Cook/" + food;
			srTarget.sprite = Resources.Load<Sprite> (path);
			Extensions.FitSprite (srTarget);
		}
		public void Hide ()
		{
			srTarget.sprite = null;
		}
		public void Init (SolmerenCookOvenProductModel model, int sortOrder)
		{
			Model = model;
			// Products take pointer hits once baked (shown).
			srTarget.sortingOrder = sortOrder;
			Hide ();
		}

		public void OnPointerClick (PointerEventData ed)
		{
			if (srTarget.sprite == null || gameController == null)
				return;
			gameController.OnSelectCupcake (this);
		}

		/// <summary>
		/// Runs onDone, then takes the product off the tray.
		/// </summary>
		public void Select (Action onDone)
		{
			onDone?.Invoke ();
			Hide ();
		}

		void Update ()
		{
			if (null == _pulser)
				return;
			var s = 1f + _pulser.Value * 0.3f;
			transform.localScale = new Vector3 (s, s, 1f);
		}
	}
}
