/*
 * Holds start, end and control points as plain settable values.
 */
using UnityEngine;

namespace Solmeren
{
	public class LerpBezierModel
	{
		public Vector2 From { get; set; }

		public Vector2 To { get; set; }

		public Vector2 Control { get; set; }
	}
}
