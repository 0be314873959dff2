/*
 * Runs a sideways-scrolling row of character items with a trailing placeholder.
 * InitSceneController must run before any pointer event or Update, because it builds Items and the
 * scroll handler. Pointer positions are turned into world points through renderCamera and go first
 * to the scroll handler, then to the items in list order. Update moves the scroll group while the
 * handler reports motion; otherwise, after a drag, it snaps the placeholder back into view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

using Evdenex;
using Evdenex.Core;
using Evdenex.Tasks;
using Evdenex.Chrono;

namespace Solmeren.CharacterBuilding
{
	public class AChSelectCharController : MonoBehaviour, ISceneController, IPointerDownHandler, IDragHandler, IPointerUpHandler
	{
	#region Public Properties
		public ISceneStarter SceneStarter { get; private set; }
		public WEngine Engine { get { return SceneStarter.Engine; } }
		public List<AChSelectCharItem> Items { get; private set; }
		/// <summary>
		/// Valid only after InitSceneController, which always adds the placeholder last.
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
		/// <summary>
		/// Scroll group x from before the latest drag step, so the release can measure that step.
		/// </summary>
		float _lastScrollGroupX;
		bool _isTapped;
		ObservableTimer _timer;

	#region ISceneController Implementation
		public void OnPointerDown(PointerEventData ed)
		{
			_scrollHandler.OnFocus(renderCamera.ScreenToWorldPoint(ed.position).x);
			_isTapped = true;

			// The loop stops at the first item whose sprites contain the press, so later items
			// keep their previous press state.
			foreach (AChSelectCharItem item in Items)
				if (item.OnPointerDown(renderCamera.ScreenToWorldPoint(ed.position)))
				{
					_isTapped = false;
					break;
				}
		}

		public void OnDrag(PointerEventData ed)
		{
			_lastScrollGroupX = scrollGroup.localPosition.x;
			_scrollHandler.OnDrag(renderCamera.ScreenToWorldPoint(ed.position).x);

			_isTapped = false;
			_isDragged = true;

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
			// The last drag step, ten times over, carries on as momentum.
			_scrollHandler.OnUnfocus((scrollGroup.localPosition.x - _lastScrollGroupX) * 10);
		}

		public virtual void InitSceneController(ISceneStarter sceneStarter)
		{
			SceneStarter = sceneStarter;
			_sfxManager = sceneStarter.GetSceneController<ISceneAudioController>();
			Items = new List<AChSelectCharItem>();
			// Characters stand left of the placeholder, which is last at x 0.
			for (var i = 0; i < charConfig.characters.Count; i++)
				AddItem(charConfig.characters[i], (i - charConfig.characters.Count) * charSpacing);
			AddItem(null, 0);
			// Limits scale with item count: three characters plus the placeholder at spacing 2
			// give a range of -8 to 8 and a velocity of 8.
			_scrollHandler = new SolmerenScrollHandler(new SolmerenScrollHandler.Options
			{
				MinLimit = -Items.Count * charSpacing,
				MaxLimit = Items.Count * charSpacing,
				Velocity = charSpacing * 4,
				CurValue = () => scrollGroup.localPosition.x,
				OnScroll = x => scrollGroup.localPosition = new Vector3(x, 0, 0),
			});
		}

		/// <summary>
		/// Placeholder items consult this while dragging. When it is false their drag distance
		/// stays 0, so a release on them still counts as a tap.
		/// </summary>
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
			else if (_isDragged)
			{
				// Keeps the placeholder's world x between 0 and charSpacing: at spacing 2 and x 5
				// the handler gets 2 - 5 = -3.
				foreach (AChSelectCharItem item in Items)
					if (item.IsPlaceholder
						&& (item.transform.position.x < 0
						|| item.transform.position.x > charSpacing))
					{
						_scrollHandler.Scroll(charSpacing - item.transform.position.x);
						break;
					}
			}
		}

		void HandleTap(AChSelectCharItem item)
		{
			if (item.Placeholder == null)
			{
				_sfxManager.Play(sfxTapMonster);
				SceneStarter.State.SaveString("replacedCharId", item.Model.id);

				SceneStarter.LoadScene(builderSceneId, delayToBuilder);
			}
			else
			{
				_sfxManager.Play(sfxTapBtn);
			}
		}

		AChSelectCharItem AddItem(CharacterModel model, float x)
		{
			// Parents the item under the scroll group so scrolling moves every item together.
			AChSelectCharItem item = Instantiate(prefabItem, scrollGroup);
			item.Init(this, model, addMonsterFee, x);
			// The handler captures the item, so each tap reports its own slot.
			// A character's own tap picks it, so only the placeholder's tap reaches HandleTap.
			if (item.IsPlaceholder)
			item.OnTap += delegate
			{
				HandleTap(item);
			};
			Items.Add(item);

			return item;
		}
	}
}
