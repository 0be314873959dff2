/*
 * Contract for a part that exposes its transform and is initialized with a SolmerenCharacter.
 */
using UnityEngine;

namespace Solmeren
{
	public interface ICharacterPart
	{
		Transform transform { get; }

		void InitCharacterPart(SolmerenCharacter c);
	}
}
