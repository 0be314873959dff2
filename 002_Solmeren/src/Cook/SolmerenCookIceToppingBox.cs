/*
 * A clickable topping box that holds a topping model and forwards clicks to the controller. Clicks
 * are ignored until both SetModel and Init have run.
 */
namespace Solmeren.Cook
{
	using System;
	using UnityEngine;
	using UnityEngine.EventSystems;

	public class SolmerenCookIceToppingBox
		: MonoBehaviour, IPointerClickHandler
	{
		public string id;
		public SpriteRenderer srLid, srFill;
		public UnityEngine.UI.Text label;

		SolmerenCookIceCreamController _gc;

		public bool IsAvailable {
			get {
				return null != Model;
			}
		}

		public ACIceToppingModel Model { get; private set; }

		public void SetModel (ACIceToppingModel model, bool isUnlocked)
		{
			Model = model;
			// model must not be null, because its spriteBox is read directly.
			srFill.sprite = Resources.Load<Sprite> (model.spriteBox);
			var c = srFill.color;
			// A locked topping only dims the fill to 25 percent. The box still has a model, so
			// IsAvailable stays true and clicks still reach the controller.
			c.a = isUnlocked ? 1f : 0.25f;
			srFill.color = c;
		}

		public void OnPointerClick (PointerEventData ed)
		{
			if (!IsAvailable)
				return;
			if (_gc == null)
				return;
			_gc.OnSelectTopping (this);
		}

		public void SetCaption ()
		{
			if (label != null) label.text = Model?.name;
		}

		public void Select (Action onDone)
		{
			// Runs onDone at once, with no animation.
			onDone?.Invoke ();
		}

		/// <summary>
		/// The lid lifts over the ice cream; onDone runs when it is up.
		/// </summary>
		public void Detach (Action onDone)
		{
			SolmerenCookFly.Fly (srLid, srLid.transform.position + Vector3.up * 0.5f, 0.2f, onDone);
		}

		public SolmerenCookIceToppingBox Init (SolmerenCookIceCreamController gc)
		{
			_gc = gc;
			// Returns the box so the call can be chained.
			return this;
		}
	}
}
