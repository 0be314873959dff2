/*
 * Milkshake view that runs the base drink setup, then loads four sprites from Resources paths in
 * the drink model and clears any renderer whose path is empty.
 */
using UnityEngine;

namespace Solmeren.Cook {

    public class SolmerenCookIceCreamMilkshake : SolmerenCookDrink
    {
        public SpriteRenderer Ingred, detergent, sauceMask, pen;

        public float PointerRadius { get; set; } = 0.5f;

        public override void Init(SolmerenCookDrinkModel model)
        {
            base.Init(model);
            RenderSprite(Ingred   , model.iceCreamPath);
            // Only the first topping path is shown; an empty list clears the sprite.
            RenderSprite(detergent, model.toppingPaths.Count == 0 ? "" : model.toppingPaths[0]);
            RenderSprite(sauceMask, model.flavorPath);
            RenderSprite(pen      , model.sprayPath);
        }

        void RenderSprite(SpriteRenderer sr, string path)
        {
            // A null renderer is skipped.
            if(sr != null && !string.IsNullOrEmpty(path))
            {
                // If no sprite exists at the path, Resources.Load returns null and the renderer
                // shows nothing.
                sr.sprite = Resources.Load<Sprite>(path);
            }
            else if(sr != null)
            {
                sr.sprite = null;
            }
        }
    }
}
