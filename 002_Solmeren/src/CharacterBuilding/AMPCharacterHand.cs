/*
 * A character part that ignores sprite updates and holds a hand id string.
 */
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
	public class AMPCharacterHand : AChCharacterPartBase
	{
	#region Public Variables
		public string handId;
	#endregion

		public override void UpdateSprite(string spriteId)
		{

		}
	}
}
