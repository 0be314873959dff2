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

		public float Cur(float t)
		{
			// Unclamped linear blend: From 2, To 10, t 0.5 gives 6; t 1.5 gives 14.
			return this.From + (this.To - this.From) * t;
		}
	}
}
