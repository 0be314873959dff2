/*
 * A head part with extra renderers in srParts: after the base colour update, every one of them
 * takes the model's colour value.
 */
namespace Solmeren.Cook.IceCream
{
    using System.Collections.Generic;

    using Solmeren.CharacterBuilding;

    using UnityEngine;

    public class APHCharacterHead : AChCharacterPartBase
    {
        public List<SpriteRenderer> srParts;

        public override void UpdateColor()
        {
            base.UpdateColor();
            srParts.ForEach(UpdatePartColor);
        }

        private void UpdatePartColor(SpriteRenderer part)
        {
            part.color = _model.color.Value;
        }
    }
}
