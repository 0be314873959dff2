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

		#endregion

		#region PROPERTIES

		public bool IsSnapping => _items.Exists(it => it.IsSnapping);

		public bool CanTap => !IsSnapping;

		#endregion

		#region MONOBEHAVIOUR

		public void OnPointerDown(PointerEventData ed)
		{
		}

		public void OnPointerUp(PointerEventData ed)
		{
			if (!IsSnapping)
			{
				foreach (SolmerenHudCarouselItemBase it in _items)
				{
					if (it.gameObject.activeSelf && !it.IsSnapping)
					{
						// With spacing 100 on a 1080-wide screen, sp is 640, so every active item
						// targets 540, the screen centre.
						float sp = Screen.width * 0.5f + spacing;
						// snap
						foreach (SolmerenHudCarouselItemBase item in _items)
						{
							if (!item.gameObject.activeSelf) continue;
							float curX = item.transform.position.x;
							// This works out to sp - spacing, the screen's horizontal centre, for
							// every item.
							float nextX = curX + (sp - spacing - curX);
							item.SnapTo(nextX, durationSnap);
						}

						// The snap runs once, after the first idle active item is found; with
						// none, nothing moves.
						return;
					}
				}
			}
		}

		public void OnBeginDrag(PointerEventData ed)
		{
			_hasFocus = true;
			OnDragStart?.Invoke(ed);
			if (!IsSnapping)
			{
				foreach (SolmerenHudCarouselItemBase item in _items)
				{
					// Focus goes only to the first active item in child order.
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
			});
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
			// that it reuses the first active index.
			_firstIndex = _curActiveIdxs.Count > 0 ? _curActiveIdxs[0] : Random.Range(initIndex, _items.Count);

			int countAfter = postLen;
			int countBefore = preLen;
			if (direction > 0)
			{
				// Random.Range with ints excludes the upper bound, so this adds a value from
				// countAfter to countBefore.
				countAfter += Random.Range(countAfter, countBefore + 1);
				countBefore = preLen - countAfter;
			}
			else if (direction < 0)
			{
				countBefore += Random.Range(countBefore, countAfter + 1);
				countAfter = postLen - countBefore;
			}

			// The window covers countBefore items before _firstIndex, the item itself and
			// countAfter after it.
			for (int i = _firstIndex - countBefore; i < _firstIndex + countAfter + 1; i++)
			{
				// Indices below zero are shifted up by initIndex and those past the end are
				// shifted down, so the window wraps within [initIndex, count).
				int index = i < 0 ? i + initIndex : (i >= _items.Count ? i - (_items.Count - initIndex) : i);
				indexes.Add(index);
			}

			_curActiveIdxs = indexes;
			indexes.ForEach(i =>
			{
				_items[i].gameObject.SetActive(true);
			});

			// Zero is not negative, so this starts a zero-length snap that places every item at x
			// 0 at once.
			_items.ForEach(it => { it.SnapTo(0, 0); });
			float sp = Screen.width * 0.5f + spacing;
			// Layout runs from the last active index backwards, so the last item sits at sp and
			// each earlier one spacing further left.
			for (var i = _curActiveIdxs.Count - 1; i >= 0; i--)
			{
				_items[_curActiveIdxs[i]].SnapTo(sp, duration);
				sp -= spacing;
			}
		}

		#endregion

		#region PRIVATE

		private void HideAll()
		{
			_items.ForEach(it => it.gameObject.SetActive(false));
		}
		
		private void TapItem(SolmerenHudCarouselItemBase item)
		{
			if (!CanTap || Disabled)
				return;

			OnTapItem?.Invoke(item);
			item.OnTap();
		}

		#endregion
	}
}
