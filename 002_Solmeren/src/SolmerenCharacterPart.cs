using UnityEngine;

namespace Solmeren
{
	/// <summary>
	/// A part under a SolmerenCharacter's Holder; it keeps the character it belongs to.
	/// </summary>
	public class SolmerenCharacterPart : MonoBehaviour, ICharacterPart
	{
		public SolmerenCharacter Character { get; private set; }

		public void InitCharacterPart(SolmerenCharacter c)
		{
			Character = c;
		}
	}
}
