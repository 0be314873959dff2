/*
 * Base for carousel items: it shifts the item's x by drag deltas and runs a timed snap to a target
 * x, which the owning carousel advances through UpdateItem. A snap eases with SmoothStep from the
 * x where SnapTo was called to the target, and drags are ignored while it runs. The bound renderer
 * is hidden on focus, and also during a snap when the item moves toward zero from either side;
 * setting Position shows it again.
 */
using UnityEngine;
using Evdenex;

namespace Solmeren
{
	public abstract class SolmerenHudCarouselItemBase : MonoBehaviour
	{
		#region INSPECTOR

		public string id;
		public SpriteRenderer boundRenderer;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// A new item has both values at 0, so it is not snapping; a snap ends once elapsed is
		/// clamped up to duration.
		/// </summary>
		public bool IsSnapping => _snapElapsed < _snapDuration;

		#endregion

		#region PROTECTED FIELDS

		protected SolmerenHudCarousel _controller;
		protected float _lastPosX;

		#endregion

		#region PRIVATE FIELDS

		private float _snapAniFrom;
		private float _snapAniTo;
		private float _snapDuration;
		private float _snapElapsed;

		#endregion

		#region PUBLIC FIELDS

		public Vector2 Position
		{
			set
			{
				transform.position = value;
				boundRenderer.enabled = true;
				_lastPosX = value.x;
			}
		}

		#endregion

		#region POLYMORPHIC

		public abstract void OnTap();

		#endregion

		#region MONOBEHAVIOURS

		public virtual void OnFocus(bool isInside)
		{
			boundRenderer.enabled = !isInside;
		}

		public virtual void OnDrag(float deltaX)
		{
			if (IsSnapping)
			{
				return;
			}

			Vector3 p = transform.position;
			p.x += deltaX;
			transform.position = p;
		}

		public virtual void SnapTo(float x, float duration)
		{
			// A negative duration moves the item at once and leaves any running snap going, so a
			// later update can move it back.
			if (duration < 0)
			{
				Vector3 p = transform.position;
				p.x = x;
				transform.position = p;
				return;
			}

			_snapAniFrom = transform.position.x;
			_snapAniTo = x;
			_snapDuration = duration;
			_snapElapsed = 0f;
			// Zero duration jumps straight to x, and since elapsed then equals duration,
			// IsSnapping stays false.
			if (duration <= 0f)
			{
				Vector3 p = transform.position;
				p.x = x;
				transform.position = p;
			}
		}

		public virtual void InitItem(SolmerenHudCarousel controller)
		{
			_controller = controller;
		}

		public virtual void UpdateItem(float dt)
		{
			if (!IsSnapping)
			{
				return;
			}

			_snapElapsed = Mathf.Min(_snapElapsed + dt, _snapDuration);
			UpdateSnap();
		}
		#endregion

		#region PRIVATE

		private void UpdateBound(float cur)
		{
			if (boundRenderer.enabled && Mathf.Sign(cur - _lastPosX) != Mathf.Sign(cur))
			{
				boundRenderer.enabled = false;
			}

			_lastPosX = cur;
		}
		
		private void UpdateSnap()
		{
			Vector3 p = transform.position;
			// Example: a quarter of the way through the time, SmoothStep gives 0.15625, so a snap
			// from 0 to 100 puts the item at about 15.6.
			p.x = Mathf.Lerp(_snapAniFrom, _snapAniTo, Mathf.SmoothStep(0f, 1f, _snapElapsed / _snapDuration));
			transform.position = p;
			UpdateBound(p.x);
		}

		#endregion
	}
}
