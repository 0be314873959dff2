using UnityEngine;

namespace Solmeren
{
	/// <summary>
	/// Holds a start and end value; Cur blends between them by a factor.
	/// </summary>
	public class LerpFloatModel
	{
		public float From { get; set; }

		public float To { get; set; }

		public float Duration { get; set; }

		/// <summary>
		/// The blend at the time run since Reset; To once Duration has passed.
		/// </summary>
		public float Value => Cur(Duration > 0 ? Mathf.Clamp01(_time / Duration) : 1);

		float _time;
		bool _isRunning;

		/// <summary>
		/// Starts the blend again from From.
		/// </summary>
		public void Reset()
		{
			_time = 0;
			_isRunning = true;
		}

		/// <summary>
		/// Advances the time; true while there is a Value to apply, up to the step that reaches To.
		/// </summary>
		public bool Update(float dt)
		{
			if (!_isRunning) return false;
			_time = Mathf.Min(_time + dt, Duration);
			_isRunning = _time < Duration;
			return true;
		}

		public float Cur(float t)
		{
			// Unclamped linear blend: From 2, To 10, t 0.5 gives 6; t 1.5 gives 14.
			return this.From + (this.To - this.From) * t;
		}
	}
}
