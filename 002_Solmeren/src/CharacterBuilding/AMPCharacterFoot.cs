/*
 * A character part that ignores sprite updates and holds a foot id string.
 */
using UnityEngine;

namespace Solmeren.CharacterBuilding
{
	public class AMPCharacterFoot : AChCharacterPartBase
	{
		#region Public Variables
		public string footId;
		#endregion

		public override void UpdateSprite(string spriteId)
		{

		}
	}
}
