using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

using Evdenex;
using Evdenex.Core;
using Evdenex.Tasks;
using Evdenex.Chrono;

namespace Solmeren.CharacterBuilding
{
	/// <summary>
	/// Scene controller for the sideways character picker; pointer events are forwarded to every
	/// item so each can decide whether it was hit.
	/// </summary>
	public class AChSelectCharController : MonoBehaviour, ISceneController, IPointerDownHandler, IDragHandler, IPointerUpHandler
	{
	#region Public Properties
		public ISceneStarter SceneStarter { get; private set; }
		public WEngine Engine { get { return SceneStarter.Engine; } }
		public List<AChSelectCharItem> Items { get; private set; }
		/// <summary>
		/// Assumes the placeholder is added last; throws if Items is empty.
		/// </summary>
		public AChSelectCharItem PlaceholderItem { get { return Items[Items.Count - 1]; } }
	#endregion

	#region Public Variables
		public Camera renderCamera;
		public AChBuilderConfig charConfig;
		public AChSelectCharItem prefabItem;
		public Transform scrollGroup;
		public float charSpacing;
		public string prevSceneId, builderSceneId;
		public string sfxTapBtn, sfxTapMonster;
		public int addMonsterFee;
		public float delayToBuilder;
	#endregion

	#region Protected Variables
		protected WTaskQueue _sceneLoader;
		protected ISceneAudioController _sfxManager;
		protected IChBuilderDataProvider _dataProvider;
	#endregion

		SolmerenScrollHandler _scrollHandler;
		bool _isDragged;
		float _lastScrollGroupX;
		bool _isTapped;
		ObservableTimer _timer;

	#region ISceneController Implementation
		public void OnPointerDown(PointerEventData ed)
		{
			_scrollHandler.DragStart();
			// A press starts as a tap and is cleared as soon as an item claims it or the pointer
			// drags.
			_isTapped = true;

			foreach (AChSelectCharItem item in Items)
				if (item.OnPointerDown(renderCamera.ScreenToWorldPoint(ed.position)))
				{
					_isTapped = false;
					break;
				}
		}

		public void OnDrag(PointerEventData ed)
		{
			_scrollHandler.Drag(ed.delta.x);

			_isTapped = false;
			_isDragged = true;

			// Dragging cancels any pending timer so it cannot fire mid-scroll.
			Engine.TimerCtrl.StopTimer(_timer);
			scrollGroup.localPosition = new Vector3(_scrollHandler.Value, 0, 0);

			foreach (AChSelectCharItem item in Items)
				item.OnDrag(renderCamera.ScreenToWorldPoint(ed.position));
		}

		public void OnPointerUp(PointerEventData ed)
		{
			foreach (AChSelectCharItem item in Items)
				if (item.OnPointerUp(renderCamera.ScreenToWorldPoint(ed.position)))
				{
					_isTapped = false;
					break;
				}

			// Items see the release before the scroll handler ends the drag, so they still read
			// this gesture's drag state.
			_scrollHandler.DragEnd();
		}

		public virtual void InitSceneController(ISceneStarter sceneStarter)
		{
			SceneStarter = sceneStarter;
			Items = new List<AChSelectCharItem>();
			_scrollHandler = new SolmerenScrollHandler();
			// Items is still empty here, so both limits start at zero until they are set again
			// later.
			_scrollHandler.minValue = -Items.Count * charSpacing;
			_scrollHandler.maxValue = Items.Count * charSpacing;
		}

		public virtual bool CanTap(AChSelectCharItem item)
		{
			return true;
		}
	#endregion

		void Update()
		{
			if (_scrollHandler.Update(Engine.DeltaTime))
			{
				scrollGroup.localPosition = new Vector3(_scrollHandler.Value, 0, 0);
			}
			else if (_scrollHandler.IsDragged)
			{
				// While dragging, if the placeholder leaves the range 0 to charSpacing in world x,
				// the group eases so it lands back inside.
				foreach (AChSelectCharItem item in Items)
					if (item.IsPlaceholder
						&& (item.transform.position.x < 0
						|| item.transform.position.x > charSpacing))
					{
						_scrollHandler.EaseTo(charSpacing);
						break;
					}
			}
		}

		void HandleTap(AChSelectCharItem item)
		{
			// Only real characters open the builder; the placeholder just plays the button sound.
			if (item.Placeholder == null)
			{
				_sfxManager.PlayOneShot(sfxTapMonster);
				// The builder reads this key to know which character it replaces.
				SceneStarter.State.SaveString("replacedCharId", item.Model.id);

				SceneStarter.LoadScene(builderSceneId, delayToBuilder);
			}
			else
			{
				_sfxManager.PlayOneShot(sfxTapBtn);
			}
		}

		AChSelectCharItem AddItem(CharacterModel model, float x)
		{
			AChSelectCharItem item = Instantiate(prefabItem, scrollGroup);
			item.Init(this, model, addMonsterFee, x);
			// The handler captures the item, so each tap reports its own slot.
			item.OnTap += delegate
			{
				HandleTap(item);
			};
			Items.Add(item);

			return item;
		}
	}
}
