/*
 * One slot in the selection row, holding either a character or the add placeholder, depending on
 * whether Init gets a model. Init fills _tapRenderers for hit tests and sets a default OnTap. The
 * controller passes in world-space press, drag and release calls. A press on a tap renderer scales
 * the item up, and a release on one fires OnTap if the drag stayed under 0.5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Evdenex;

namespace Solmeren.CharacterBuilding
{
	public class AChSelectCharItem : MonoBehaviour
	{
	#region Public Properties
		public CharacterModel Model { get { return _model; } }
		public bool IsPlaceholder { get { return (Placeholder != null ); } }
		public AChSelectCharPlaceholder Placeholder { get; private set; }
		public Action OnTap { get; set; }
	#endregion

	#region Public Variables
		public AChCharacter prefabCharacter;
		public AChSelectCharPlaceholder prefabPlaceholder;
		public SpriteRenderer srPodium;
		public float durationFocus;
	#endregion

		AChSelectCharController _controller;
		List<SpriteRenderer> _tapRenderers;
		CharacterModel _model;
		LerpFloatModel _pulseModel;

		float _dragDistance, _pressX;
		bool _isFocused, _hasDragged;
		AChCharacter _activeChar;

		public bool OnPointerDown(Vector2 pos)
		{
			_dragDistance = 0;
			_hasDragged = false;
			_pressX = pos.x;

			bool isActive = false;
			foreach (SpriteRenderer sr in _tapRenderers)
			{
				if (sr.bounds.Contains(pos))
				{
					isActive = true;
					break;
				}
			}

			if (isActive)
				AnimatePress(true);

			return isActive;
		}
		public void OnDrag(Vector2 pos)
		{
			// The offset is measured from _pressX at the current point, not at the farthest one
			// reached: pressing at 1.0 and ending at 1.3 gives 0.3, which is still a tap.
			if (!IsPlaceholder || _controller.CanTap(this))
				_dragDistance = Mathf.Abs(pos.x - _pressX);
		}
		public bool OnPointerUp(Vector2 pos)
		{
			// Only an item pressed in this gesture reacts. It always unpresses, but it reports
			// true only for a release on its own sprites.
			if (_isFocused)
			{
				foreach (SpriteRenderer sr in _tapRenderers)
					if (sr.bounds.Contains(pos))
					{
						if (_dragDistance < 0.5f) OnTap?.Invoke();

						AnimatePress(false);
						return true;
					}

				AnimatePress(false);
			}

			return false;
		}

		public void Init(AChSelectCharController controller, CharacterModel model, int fee, float x)
		{
			_controller = controller;
			_pulseModel = new LerpFloatModel { Duration = durationFocus };
			transform.localPosition = new Vector3(x, srPodium.transform.localPosition.y, 0);
			_tapRenderers = new List<SpriteRenderer>();

			// init selected char
			if (model != null)
			{
				// init model
				_model = model;

				// init char
				_activeChar = Instantiate(prefabCharacter, transform);
				_activeChar.InitCharacter(_controller.SceneStarter, _controller.charConfig, _model);
				// bounds.center - bounds.min is the half-size, so the child's local offset is the
				// podium's half-size minus its renderer's, e.g. (1, 0.5) - (0.5, 1) = (0.5, -0.5).
				_activeChar.transform.localPosition = (srPodium.bounds.center - srPodium.bounds.min) - (_activeChar.MainRenderer.bounds.center - _activeChar.MainRenderer.bounds.min);
				_tapRenderers.Add(_activeChar.MainRenderer);

				OnTap = delegate
				{
					_controller.SceneStarter.State.SaveString("charId", _model.id);
					_controller.SceneStarter.LoadScene(_controller.prevSceneId);
				};
			}
			else // init placeholder
			{
				Placeholder = Instantiate(prefabPlaceholder, transform);
				Placeholder.Init(this, fee);
				Placeholder.transform.localPosition = (srPodium.bounds.center - srPodium.bounds.min) - (Placeholder.Renderer.bounds.center - Placeholder.Renderer.bounds.min);

				_tapRenderers.Add(Placeholder.Renderer);

				OnTap = delegate
				{

				};
			}
		}

		void AnimatePress(bool flag)
		{
			_isFocused = flag;

			// The scale animates from its current value to 1.1 when pressed or to 1 on release,
			// and Update applies it to x and y.
			_pulseModel.From = transform.localScale.x;
			_pulseModel.To = (flag) ? 1.1f : 1;
			_pulseModel.Reset();
		}

		void Update()
		{
			if (_pulseModel.Update(_controller.Engine.DeltaTime))
				transform.localScale = new Vector3(_pulseModel.Value, _pulseModel.Value, 1);
		}
	}
}
