/*
 * Lays out milkshakes on the position slots, turns clicks on them into selections on the ice cream
 * controller, and keeps a list of the item names served into the area. Init must run first, since
 * it stores the controller that ShowMax and the click handler both use. Each placement hides every
 * slot, then turns on one slot per milkshake it creates. Mixing, flying and clearing act only on
 * the served list and the two observables. The file also holds a drink maker that dresses its
 * machine with a back sprite and a front sprite chosen by the drink's machine type.
 */
namespace Solmeren.Cook
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using Evdenex.Generic;

	public class SolmerenCookIceCreamMilkshakeArea
		: MonoBehaviour, IPointerClickHandler
	{
		public SolmerenCookIceCreamMilkshake prefabMilkshake;
		public List<Transform> positions;

		SolmerenCookIceCreamController _gc;
		List<SolmerenCookIceCreamMilkshake> _milkshakes = new List<SolmerenCookIceCreamMilkshake> ();
		List<string> _served = new List<string> ();

		public WObservable<bool> IsMixing { get; } = new WObservable<bool> ();

		public WObservable<SolmerenCookDrinkModel> SelectedMilkshake { get; } = new WObservable<SolmerenCookDrinkModel> ();

		public void ShowMax ()
		{
			_milkshakes.ForEach (m => Destroy (m.gameObject));
			_milkshakes.Clear ();
			var count = positions.Count;
			positions.ForEach (p => p.gameObject.SetActive (false));
			// Keeps only the level's drink models that have at least one chosen topping. There
			// must be no more of them than there are positions, because each one takes the next
			// slot.
			var models = _gc.CurLevel.itemLevels.Select (x => x.item).OfType<SolmerenCookDrinkModel> ().ToList ().FindAll (m =>
				null != m.chosenToppings && 0 < m.chosenToppings.Count);
			models.ForEach (m => {
				// Unlocks on each model every topping whose name is among its chosen toppings.
				m.chosenToppings.ForEach (t => {
					m.toppings.Find (topping => topping.name == t).isLocked = false; });
			});
			int i = 0;
			models.ForEach (m => {
				var milkshake = Instantiate (prefabMilkshake);
				milkshake.transform.SetParent (positions [i].parent, false);
				milkshake.Init (m);
				milkshake.transform.position = positions [i].position;
				// The sorting order follows the slot index, so later slots draw over earlier ones.
				milkshake.Model.SortingOrder = i;
				positions [i].gameObject.SetActive (true);
				_milkshakes.Add (milkshake);
				++i;
			});
		}

		public void OnPointerClick (PointerEventData ed)
		{
			// Uses the press position, not the release position, converted through the
			// controller's render camera.
			var pressPos = _gc.RenderCamera.ScreenToWorldPoint (ed.pressPosition);
			// Takes the first milkshake in the list that Extensions.IntersectC2 reports as hit, so
			// overlapping milkshakes resolve in placement order.
			var m = _milkshakes.Find (a => Extensions.IntersectC2 (pressPos, a.PointerRadius, a.transform.position, 0.1f));
			if (null == m || null == _gc.milkshakeMaker) {
				return;
			}
			_gc.OnSelectMilkshake (m);
		}

		public void Init (SolmerenCookIceCreamController gc, SolmerenCookDrinkModel model, int count)
		{
			_gc = gc;
			positions.ForEach (p => p.gameObject.SetActive (false));
			var i = 0;
			// One milkshake is created per chosen topping, all sharing the same model. The count
			// argument plays no part in the layout.
			model.chosenToppings.ForEach (t => {
				var milkshake = Instantiate (prefabMilkshake);
				milkshake.transform.SetParent (positions [i].parent, false);
				milkshake.Init (model);
				milkshake.transform.position = positions [i].position;
				milkshake.Model.SortingOrder = i;
				positions [i].gameObject.SetActive (true);
				_milkshakes.Add (milkshake);
				++i;
			});
		}

		/// <summary>
		/// Whether an item of this name has been served into the area since the last mix.
		/// </summary>
		public bool IsServed (string name) => _served.Contains (name);

		public void AddMixing (ACIceCreamModel model)
		{
			// Subscribers see IsMixing go true and then false around the add.
			IsMixing.Value = true;
			// Names are appended without a duplicate check, and IsServed only tests whether a name
			// is present.
			_served.Add (model.name);
			IsMixing.Value = false;
		}

		/// <summary>
		/// Mixes what was served into a milkshake and empties the area.
		/// </summary>
		public void Moisturize ()
		{
			// Clears the served list and the selection together.
			_served.Clear ();
			SelectedMilkshake.Value = null;
		}

		/// <summary>
		/// A copy of the drink flies into the area, which then holds it as the selected milkshake;
		/// the drink is back at its slot when onDone runs.
		/// </summary>
		public void Fly (SolmerenCookDrink drink, Action<SolmerenCookDrink> onDone)
		{
			SolmerenCookFly.Fly (drink.srFill, transform.position, 0.3f, () => {
				// All of these steps run only when the fly tween completes.
				_served.Add (drink.Model.name);
				SelectedMilkshake.Value = drink.Model;
				drink.gameObject.SetActive (true);
				drink.enabled = true;
				onDone?.Invoke (drink);
			});
		}
	}

	public class SolmerenCookIceCreamMilkshakeMaker
		: SolmerenCookDrinkMaker
	{
		public SpriteRenderer srBack, srFront;

		public override void Init (ISolmerenCookGameController gc, SolmerenCookDrinkMakerModel model,
			SolmerenCookDrinkModel drinkModel)
		{
			base.Init (gc, model, drinkModel);
			// The back sprite always uses a fixed path. Only the front sprite depends on the type
			// and is added to renderers.
			RenderSprite (srBack, "Artworks/Cook/IceCream/MachineColor/MachineBack");
			var type = drinkModel.machineType;
			// For example, a machineType of "red" gives ".../MachineColor/red_40$hd".
			var path = "Artworks/Cook/IceCream/MachineColor/" + type + "_40$hd";
			RenderSprite (srFront, path);
			renderers.Add (srFront);
		}

		void RenderSprite (SpriteRenderer sr, string path)
		{
			var pic = Extensions.GetSprite (path);
			sr.sprite = pic;
			Extensions.FitSprite (sr);
		}
	}
}
