/*
 * Holds one ice cream model and places its sprite in one of three horizontal slots at a given
 * height; Clear drops the model and hides the sprite's object.
 */
using UnityEngine;

namespace Solmeren.Cook
{
    public class SolmerenCookIce : MonoBehaviour
    {
        public ACIceCreamModel Model { get; private set; }
        
        public SpriteRenderer sr;
        
        public void Clear ()
        {
            Model = null;
            sr.gameObject.SetActive(false);
        }

        public void SetModel (ACIceCreamModel model, int idx, float y)
        {
            Model = model;
            
            // Slots 0, 1 and 2 sit at x = -1.2, 0 and 1.2. Any other index leaves the position
            // unchanged, but the model is still stored.
            switch (idx)
            {
                case 0:
                    transform.localPosition = new Vector3(-1.2f, y, 0);
                    break;
                case 1:
                    transform.localPosition = new Vector3(0, y, 0);
                    break;
                case 2:
                    transform.localPosition = new Vector3(1.2f, y, 0);
                    break;
            }
        }
    }
}
