/*
 * Shows one topping on the ice cream. Setting a model loads and fits its sprite, and clearing the
 * model fades it out. After Init, the topping's scale follows a pulser tied to the ice cream.
 */
namespace Solmeren.Cook
{
	using UnityEngine;

	public class SolmerenCookIceTopping
		: MonoBehaviour
	{
		public SpriteRenderer srTarget;
		SolmerenCookPulser _pulser;

		public ACIceToppingModel Model { get; private set; }

		public void Clear ()
		{
			Model = null;
			var col = srTarget.color;
			// Only the alpha drops. The old sprite stays assigned until the next model.
			col.a = 0f;
			srTarget.color = col;
		}

		public void SetModel (ACIceToppingModel model, Vector2 pos)
		{
			Model = model;
			transform.position = pos;
			if (null != model) {
				srTarget.sprite = Resources.Load<Sprite> (Model.sprite);
				Extensions.FitSprite (srTarget);
				var col = srTarget.color;
				col.a = 1f;
				srTarget.color = col;
			} else {
				Clear ();
			}
		}

		public void Init (SolmerenCookIceCream iceCream)
		{
			// Turns off the collider so the placed topping takes no clicks.
			GetComponent<BoxCollider2D> ().enabled = false;
			_pulser = new SolmerenCookPulser (iceCream.gameObject, 1f);
		}

		void Update ()
		{
			if (null == _pulser)
				return;
			// Scale is 1 plus (1 minus the pulser value) divided by 1.5. For example, a value of 1
			// gives 1, and a value of 0 gives about 1.67.
			var extra = (1f - _pulser.Value) / 1.5f;
			var scale = extra + 1f;
			transform.localScale = new Vector3 (scale, scale, 1);
		}
	}
}
