/*
 * At Start, also in edit mode, scales the sprite uniformly so that its width equals the camera's
 * pixel width divided by 100, in world units.
 */
using Evdenex;
using UnityEngine;

namespace Solmeren
{
    [RequireComponent(typeof(SpriteRenderer))]
    [ExecuteInEditMode]
    public class SolmerenSRFitToCamera : MonoBehaviour
    {
        public Camera renderCamera;
        
        SpriteRenderer _renderer;

        void Fit()
        {        
            Debug.Log($"Fit: renderCamera width: {renderCamera.pixelWidth}");
            var cameraWorldWidth = renderCamera.pixelWidth / 100f;
            // sprite.bounds is the unscaled sprite size, so the result does not depend on any
            // earlier scale. Example: 1080 pixels give 10.8, and a sprite 5.4 wide gets scale 2.
            var spriteScale = cameraWorldWidth / _renderer.sprite.bounds.size.x;
            Debug.Log($"spriteScale = {spriteScale}");
            _renderer.gameObject.transform.localScale = new Vector3(spriteScale, spriteScale, 1);
        }

        void Start()
        {
            _renderer = GetComponent<SpriteRenderer>();
            Fit();
        }
    }
}
