namespace Solmeren.Cook.IceCream
{
    using System.Collections.Generic;

    using Solmeren.CharacterBuilding;

    using UnityEngine;

    public class AMPCharacterHair : AChCharacterPartBase
    {
        /// <summary>
        /// A second renderer, used alongside the part's own sprite.
        /// </summary>
        public SpriteRenderer srBack;

        /// <summary>
        /// Set in the Inspector as a list of sprite ids.
        /// </summary>
        public List<string> hasBackHairs;

        public override void UpdateColor()
        {

        }

        public override void UpdateSprite(string spriteId)
        {

        }
    }
}
