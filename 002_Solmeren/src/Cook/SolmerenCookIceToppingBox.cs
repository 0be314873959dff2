namespace Solmeren.Cook
{
	using UnityEngine;
	using UnityEngine.EventSystems;

	public class SolmerenCookIceToppingBox
		: MonoBehaviour, IPointerClickHandler
	{
		public string id;
		public SpriteRenderer srLid, srFill;

		SolmerenCookIceCreamController _gc;

		/// <summary>
		/// A box counts as available once any model has been set, whether it is locked or not.
		/// </summary>
		public bool IsAvailable {
			get {
				var a = null != Model;
				return a;
			}
		}

		public ACIceToppingModel Model { get; private set; }

		public void SetModel (ACIceToppingModel model, bool isUnlocked)
		{
			Model = model;
			// model must not be null. Locked toppings still show, faded to quarter alpha.
			srFill.sprite = Resources.Load<Sprite> (model.spriteBox);
			var c = srFill.color;
			c.a = isUnlocked ? 1f : 0.25f;
			srFill.color = c;
		}

		public void OnPointerClick (PointerEventData ed)
		{
			if (!IsAvailable)
				return;
			// Taps before Init are ignored.
			if (_gc == null)
				return;
			_gc.OnDispenseTopping (Model);
		}

		public SolmerenCookIceToppingBox Init (SolmerenCookIceCreamController gc)
		{
			_gc = gc;
			return this;
		}
	}
}
