namespace Solmeren.Cook
{
	using System;
	using UnityEngine;

	public class SolmerenCookOvenProduct
		: MonoBehaviour
	{
		public SpriteRenderer srBounds, srTarget;
		public string resourcePrefix;
		SolmerenCookPulser _pulser;

		public bool IsShowing => gameObject.activeSelf;
		public SolmerenCookOvenProductModel Model { get; private set; }
		public void Show ()
		{
			var model = Model;
			// Food ids must contain a '-'. The part after the first one is kept, e.g. "x-cake"
			// with prefix "oven" gives "oven_cake". This rewrites the model, so a second Show
			// works on the new value.
			model.food = resourcePrefix + "_" + model.food.Split ('-') [1];
			var path = "Artworks/Cook/" + model.food;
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
			// The collider is disabled, so products do not take pointer hits.
			GetComponent<CircleCollider2D> ().enabled = false;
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
