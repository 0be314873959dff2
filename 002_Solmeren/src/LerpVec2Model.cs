/*
 * Holds a start and an end point as plain settable values.
 */
using UnityEngine;

namespace Solmeren
{
	public class LerpVec2Model
	{
		public Vector2 From { get; set; }

		public Vector2 To { get; set; }
	}
}
