/*
 * A hair part drawn with an optional second renderer behind the head. After each init or sprite
 * change it shows that renderer only for hairstyles on the hasBackHairs list and loads the
 * matching back sprite asynchronously; colour updates copy the front's colour onto it.
 */
namespace Solmeren.Cook.IceCream
{
    using System.Collections.Generic;

    using Solmeren.CharacterBuilding;

    using UnityEngine;

    public class AMPCharacterHair : AChCharacterPartBase
    {
        public SpriteRenderer srBack;

        public List<string> hasBackHairs;

        public override void UpdateColor()
        {
            base.UpdateColor();
            // Read after base.UpdateColor, so the back takes the colour just set on the front.
            srBack.color = srTarget.color;
        }

        public override void InitPart(AChCharacter ch, string suffix)
        {
            base.InitPart(ch, suffix);
            SetBack();
        }

        public override void UpdateSprite(string spriteId)
        {
            base.UpdateSprite(spriteId);
            SetBack();
        }

        /// <summary>
        /// Only the listed hairstyles have a back part; its sprite is the front's path with "_back".
        /// </summary>
        void SetBack()
        {
            // A hairstyle absent from the list hides the renderer without loading anything and
            // leaves its old sprite assigned.
            srBack.enabled = hasBackHairs.Contains(_model.spriteId);
            if (srBack.enabled)
                _character.SceneStarter.AssetService.GetAssetSafe(_model.SpritePath + "_back" + _suffix,
                    (Sprite back) => srBack.sprite = back,
                    (error) => Debug.LogError(error.message));
        }
    }
}
