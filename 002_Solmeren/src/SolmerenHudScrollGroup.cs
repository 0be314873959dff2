/*
 * Lays out child scroll items in centred rows, turns a pointer hit on an item into a drag call and
 * the focus callback, wraps items that pass below one row back above the rest, and eases them into
 * place with one tween per item. InitGroup must run first, since it builds the _items list that
 * every other method walks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.Tween;
using Evdenex;

namespace Solmeren {
	[ExecuteInEditMode]
	public class SolmerenHudScrollGroup : MonoBehaviour {
		Action<SolmerenHudScrollItemBase> _onItemFocused, _onItemInit;
		public Action<SolmerenHudScrollItemBase> OnItemFocused { get => _onItemFocused; set => _onItemFocused = value; }
		public Action<SolmerenHudScrollItemBase> OnItemInit { get => _onItemInit; set => _onItemInit = value; }
		public int maxColumnCount;
		public float spacing;
		protected List<SolmerenHudScrollItemBase> _items;

		public virtual void OnBeginDrag(Vector2 worldPos) {}
		public virtual bool OnDragging(Vector2 worldPos) {
			return false;
		}
		/// <summary>
		/// A zero-length raycast tests only what lies under the point; true means an item was hit,
		/// dragged and reported through OnItemFocused.
		/// </summary>
		public bool OnPointerDown(Vector2 worldPos) {
			var hit = Physics2D.Raycast(worldPos, Vector2.zero);
			var hitItem = default(SolmerenHudScrollItemBase);
			if (hit.collider != null && hit.collider.SafeGetComponent(out hitItem)) {
				hitItem.Dragged();
				OnItemFocused?.Invoke(hitItem);
				return true;
			}
			return false;
		}
		public virtual void OnUnfocus(bool isDragged) {
			if (isDragged)
				_items.ForEach(item => item.Dragged());
		}
		public void Reset() {
			_items.ForEach(item => item.Focused = false);
		}
		/// <summary>
		/// Items are eased toward -spacing plus direction times spacing only while inside the band
		/// between that target and -spacing; with spacing 100 and direction -1 the band is (-200,
		/// -100] and the target is -200. Direction 0 leaves the band empty, so nothing moves.
		/// </summary>
		public void SnapTo(Vector2 to, float duration, int direction) {
			var stickyOffset = new Vector3(0, direction * spacing, 0);
			_items.ForEach(item =>
				WTween.For(new WAnimStruct(duration, (WAnimStruct wa, float t) => {
					item.RectTransform.GetOrAddComponent<Rigidbody2D>().velocity = new Vector2(0, item.RectTransform.localPosition.y - 5);
					if (item.RectTransform.localPosition.y <= Mathf.Max(-spacing, -spacing + stickyOffset.y) &&
						item.RectTransform.localPosition.y > Mathf.Min(-spacing, -spacing + stickyOffset.y)) {
						var curPos = new Vector2(0, item.RectTransform.localPosition.y);
						item.RectTransform.localPosition = Vector2.Lerp(curPos, new Vector2(0, -spacing + stickyOffset.y), t);
					}
				}))
				.Play(t => { }, delegate {
					item.Focused = false;
					item.RectTransform.GetOrAddComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
				})
			);
		}
		/// <summary>
		/// Needs a non-empty list and a nonzero maxColumnCount, or the indexing or DivRem throws.
		/// Items shifted up by spacing times the item count land one full cycle higher.
		/// </summary>
		public void Refresh() {
			_items.ForEach(item => {
				if (item.RectTransform.localPosition.y <= -spacing) {
					item.Focused = false;
					item.RectTransform.localPosition += new Vector3(0, spacing * _items.Count);
				}
			});
			var lastItem = _items[_items.Count - 1];
			var currentItems = _items.FindAll(i => i.CurPos.y == lastItem.CurPos.y);
			var res = 0;
			Math.DivRem(currentItems.Count, maxColumnCount, out res);
			// The last item's row is realigned one spacing lower only when its size is a whole
			// multiple of maxColumnCount.
			if (res == 0 ) {
				AlignRow(currentItems, lastItem.CurPos.y - spacing);
			}
		}
		public virtual void InitGroup(SolmerenHudScrollSnap controller, int idx) {
			_items = new List<SolmerenHudScrollItemBase>();
			Init(controller);
		}
		public void UpdateGroup(float dt) {
		}
		void AlignRow(List<SolmerenHudScrollItemBase> items, float y) {
			// Columns step by 0.5/(maxColumnCount+1) of the item width, with x decreasing from
			// startPosX: with 3 columns x is 0.125, 0, -0.125, and with 4 it is 0.15, 0.05, -0.05,
			// -0.15.
			var gap = 0.5f / (maxColumnCount + 1);
			var startPosX = gap * (maxColumnCount / 2);
			if (maxColumnCount % 2 == 0)
				startPosX -= gap / 2;
			for (var i = 0; i < items.Count; i++) {
				var x = startPosX - gap * i;
				var item = items[i];
				item.RectTransform.localPosition = new Vector3(item.RectTransform.rect.width * x, y);
			}
		}
		void Init(SolmerenHudScrollSnap gc) {
			GetComponentsInChildren<SolmerenHudScrollItemBase>().ForEach(item => {
				item.Focused = false;
				item.RectTransform.localPosition = new Vector3(item.RectTransform.rect.width * .5f,
															item.RectTransform.rect.height * .5f);
				item.InitItem(gc.CurSelectedEquipmentId);
				_items.Add(item);
				OnItemInit?.Invoke(item);
			});
			AlignRow(_items, 0);
		}
	}
}
