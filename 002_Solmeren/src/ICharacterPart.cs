using UnityEngine;
using Spine.Unity;
using Spine;

namespace Solmeren
{
	/// <summary>
	/// A part that links itself to its owning character when initialised.
	/// </summary>
	public interface ICharacterPart
	{
		void InitCharacterPart(SolmerenCharacter c);
	}
}
