/*
 * Shows a horizontal carousel of child items through a window of pre + 1 + post consecutive
 * indexes that wraps within [initIndex, item count). Refresh hides every item, activates the
 * window and snaps its items to evenly spaced slots. Drags move all active items together; on
 * release the window either shifts by one item or the items snap back to their slots, and a
 * release without a drag taps the active item nearest the pointer. UpdateCarousel must be called
 * each frame with the frame time, because it advances every item's snap animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;
using System.Linq;
using Evdenex;
using Evdenex.Core;

namespace Solmeren
{
	public class SolmerenHudCarousel : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
	{
		#region PUBLIC PROPERTIES

		public Action<PointerEventData> OnDragStart { get; set; }
		public Action<Vector2> OnDragging { get; set; }
		public Action<PointerEventData> OnDragEnd { get; set; }
		public Action<SolmerenHudCarouselItemBase> OnInitItem { get; set; }
		public Action<SolmerenHudCarouselItemBase> OnTapItem { get; set; }
		public ISceneStarter SceneStarter { get; private set; }
		public WEngine Engine => SceneStarter.Engine;
		public bool Disabled { get; set; }

		#endregion

		#region INSPECTOR

		public int initIndex;
		public float spacing;
		public float minDeltaToSnap;
		public float durationSnap;

		#endregion

		#region FIELDS

		protected List<SolmerenHudCarouselItemBase> _items;
		protected List<int> _curActiveIdxs;
		protected int _firstIndex;
		protected Camera _camera;
		private bool _hasFocus;
		private bool _isDragged;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// True while any item, active or not, is still animating; drag moves, snap-back and taps
		/// are skipped meanwhile.
		/// </summary>
		public bool IsSnapping => _items.Exists(it => it.IsSnapping);

		public bool CanTap => !IsSnapping;

		#endregion

		#region MONOBEHAVIOUR

		public void OnPointerDown(PointerEventData ed)
		{
			_isDragged = false;
		}

		public void OnPointerUp(PointerEventData ed)
		{
			if (!_isDragged)
			{
				// A press without a drag taps the active item nearest the pointer on the screen.
				var near = _curActiveIdxs.Select(i => _items[i]).OrderBy(x => Mathf.Abs(_camera.WorldToScreenPoint(x.transform.position).x - ed.position.x)).FirstOrDefault();
				if (near != null) TapItem(near);
				return;
			}
			if (!IsSnapping)
			{
				// The first window item's offset from its slot stands for the whole window, since
				// drags move every active item by the same delta.
				var first = _items[_curActiveIdxs[0]];
				float d = first.transform.position.x - SlotX(0);
				// Dragged far enough, the window moves one item against the drag.
				if (Mathf.Abs(d) >= minDeltaToSnap)
				{
					int pre = SolmerenGamePlayConfig.HudCarouselPreLen;
					// Example: centre index 4, d = 120 and minDeltaToSnap 100 give centre 3, and
					// Refresh then rebuilds the window around it.
					_curActiveIdxs[pre] = Wrap(_curActiveIdxs[pre] + (d > 0 ? -1 : 1));
					Refresh(durationSnap);
					return;
				}
				foreach (SolmerenHudCarouselItemBase it in _items)
				{
					if (it.gameObject.activeSelf && !it.IsSnapping)
					{
						// snap
						foreach (SolmerenHudCarouselItemBase item in _items)
						{
							if (!item.gameObject.activeSelf) continue;
							// Back to the item's slot in the window.
							float nextX = SlotX(_curActiveIdxs.IndexOf(_items.IndexOf(item)));
							item.SnapTo(nextX, durationSnap);
						}

						return;
					}
				}
			}
		}

		public void OnBeginDrag(PointerEventData ed)
		{
			_hasFocus = true;
			_isDragged = true;
			OnDragStart?.Invoke(ed);
			if (!IsSnapping)
			{
				// Only the first active item in child order gets focus, not the centre of the
				// window.
				foreach (SolmerenHudCarouselItemBase item in _items)
				{
					if (item.gameObject.activeSelf)
					{
						item.OnFocus(true);
						break;
					}
				}
			}
		}

		public void OnDrag(PointerEventData ed)
		{
			OnDragging?.Invoke(ed.delta);
			if (!IsSnapping)
			{
				foreach (SolmerenHudCarouselItemBase item in _items)
				{
					if (item.gameObject.activeSelf)
					{
						item.OnDrag(ed.delta.x);
					}
				}
			}
		}

		public void OnEndDrag(PointerEventData ed)
		{
			_hasFocus = false;
			OnDragEnd?.Invoke(ed);
			if (!IsSnapping)
			{
				foreach (SolmerenHudCarouselItemBase item in _items)
				{
					if (item.gameObject.activeSelf)
					{
						item.OnFocus(false);
					}
				}
			}
		}

		#endregion

		#region Public Functions

		public virtual void InitCarousel(ISceneStarter sceneStarter, Camera renderCamera)
		{
			SceneStarter = sceneStarter;
			_camera = renderCamera;
			_items = GetComponentsInChildren<SolmerenHudCarouselItemBase>(true).ToList();
			_curActiveIdxs = new List<int>();
			_items.ForEach(it =>
			{
				it.InitItem(this);
				OnInitItem?.Invoke(it);
			});
			// The window list starts empty, so this first Refresh picks a random centre, and
			// duration 0 places the items at once.
			Refresh(0);
		}

		public virtual void UpdateCarousel(float dt)
		{
			foreach (SolmerenHudCarouselItemBase item in _items)
			{
				item.UpdateItem(dt);
			}
		}
		
		protected void Refresh(float duration, int direction = 0)
		{
			if (_items == null || _curActiveIdxs == null)
				return;
			HideAll();

			int preLen = SolmerenGamePlayConfig.HudCarouselPreLen;
			int postLen = SolmerenGamePlayConfig.HudCarouselPostLen;
			List<int> indexes = new List<int>();
			// On the first refresh the start index is random in [initIndex, item count); after
			// that it reuses the centre of the window.
			_firstIndex = _curActiveIdxs.Count > 0 ? _curActiveIdxs[preLen] : Random.Range(initIndex, _items.Count);

			int countAfter = postLen;
			int countBefore = preLen;
			if (direction > 0)
			{
				countAfter += Random.Range(countAfter, countBefore + 1);
				countBefore = preLen - countAfter;
			}
			else if (direction < 0)
			{
				countBefore += Random.Range(countBefore, countAfter + 1);
				countAfter = postLen - countBefore;
			}

			// Example with pre = post = 1 and first index 5: i runs 4, 5, 6, so the window holds
			// three wrapped indexes with the centre at position pre.
			for (int i = _firstIndex - countBefore; i < _firstIndex + countAfter + 1; i++)
			{
				// The window wraps within [initIndex, count).
				int index = Wrap(i);
				indexes.Add(index);
			}

			_curActiveIdxs = indexes;
			indexes.ForEach(i =>
			{
				_items[i].gameObject.SetActive(true);
			});

			// Every item is first put at x 0 with its snap state cleared, so each window item then
			// animates from 0 to its slot rather than from where a drag left it.
			_items.ForEach(it => { it.SnapTo(0, 0); });
			float sp = Screen.width * 0.5f + spacing;
			// Slots are filled from the last one back: with Screen.width 1080, spacing 300 and
			// three items, the x values are 240, 540 and 840.
			for (var i = _curActiveIdxs.Count - 1; i >= 0; i--)
			{
				_items[_curActiveIdxs[i]].SnapTo(sp, duration);
				sp -= spacing;
			}
		}

		#endregion

		#region PRIVATE

		private int Wrap(int i)
		{
			// Example: 6 items and initIndex 2 give n = 4, Wrap(1) = 5 and Wrap(6) = 2; initIndex
			// must be below the item count, or n is zero.
			int n = _items.Count - initIndex;
			return initIndex + ((i - initIndex) % n + n) % n;
		}

		/// <summary>
		/// The x of the k-th item of the window: the last sits at sp, each earlier one spacing left.
		/// </summary>
		private float SlotX(int k)
		{
			return Screen.width * 0.5f + spacing - spacing * (_curActiveIdxs.Count - 1 - k);
		}

		private void HideAll()
		{
			_items.ForEach(it => it.gameObject.SetActive(false));
		}
		
		private void TapItem(SolmerenHudCarouselItemBase item)
		{
			// A tap is dropped while any item snaps or while the carousel is disabled, and the
			// external callback runs before the item's own OnTap.
			if (!CanTap || Disabled)
				return;

			OnTapItem?.Invoke(item);
			item.OnTap();
		}

		#endregion
	}

	public static class SolmerenGamePlayConfig
	{
		/// <summary>
		/// Window lengths are static and shared by every carousel; a window longer than the wrapped
		/// range repeats indexes.
		/// </summary>
		public static int HudCarouselPreLen = 1;
		public static int HudCarouselPostLen = 1;
	}
}
