/*
 * Scales the sprite uniformly at Start, also in edit mode, when the camera's pixel aspect differs
 * from the aspect of its sensor size; when the two match exactly, nothing changes. Align picks the
 * portrait or landscape branch from the pixel size. Both branches share one scale formula and
 * differ only in how the aspect ratio is formed.
 */
using Evdenex;
using UnityEngine;

namespace Solmeren
{
    [RequireComponent(typeof(SpriteRenderer))]
    [ExecuteInEditMode]
    public class SolmerenSRAnchorToCamera : MonoBehaviour
    {
        public Camera renderCamera;

        SpriteRenderer _renderer;

        void Align()
        {        
            Debug.Log($"Align: renderCamera width: {renderCamera.pixelWidth}x{renderCamera.pixelHeight}");
            // A square view, with equal width and height, counts as landscape.
            var isPortrait = renderCamera.pixelHeight > renderCamera.pixelWidth;
            var set = isPortrait ?
                   (float)renderCamera.pixelHeight / renderCamera.pixelWidth == renderCamera.sensorSize.y / renderCamera.sensorSize.x
                   : (float)renderCamera.pixelHeight / renderCamera.pixelWidth == renderCamera.sensorSize.x / renderCamera.sensorSize.y;


            if (set)
                Debug.Log($"Set.");
                
            else
            {
                var unit = 1.2f;
                float ratio;
                if (isPortrait)
                {
                    ratio = ((float)renderCamera.pixelWidth / renderCamera.pixelHeight) / (renderCamera.sensorSize.y / renderCamera.sensorSize.x);
                    Debug.Log($"Not Set on Portrait {ratio}: renderCamera :({renderCamera.sensorSize.x}/{renderCamera.sensorSize.y}) originsize: {_renderer.bounds}");
                    // _renderer.bounds is in world space, so it already includes the current
                    // scale. Example: bounds of 4 by 2 give smallerSide 2 and a scale of 2 * 1.2 /
                    // 2 = 1.2, which becomes 1.8 with ratio 1.5. Bounds of 2 by 4 give 2 * 1.2 / 4
                    // = 0.6.
                    var smallerSide = Mathf.Min(_renderer.bounds.size.x, _renderer.bounds.size.y);
                    Debug.Log($"smallerSide = {smallerSide}");
                    var spriteScale = smallerSide * unit / _renderer.bounds.size.y;

                    // A ratio at or below 1 leaves the scale unchanged; only a larger ratio
                    // enlarges it.
                    if (ratio > 1)
                        spriteScale *= ratio;

                    Debug.Log($"spriteScale = {spriteScale}");

                    _renderer.gameObject.transform.localScale = new Vector3(spriteScale, spriteScale, 1);
                } else
                {
                    // Landscape inverts the pixel term to height over width but keeps the sensor
                    // term as y over x.
                    ratio = ((float)renderCamera.pixelHeight / renderCamera.pixelWidth) / (renderCamera.sensorSize.y / renderCamera.sensorSize.x);
                    Debug.Log($"Not Set on Landscape {ratio}: renderCamera :({renderCamera.sensorSize.x}/{renderCamera.sensorSize.y}) originsize: {_renderer.bounds}");
                    var smallerSide = Mathf.Min(_renderer.bounds.size.x, _renderer.bounds.size.y);
                    Debug.Log($"smallerSide = {smallerSide}");
                    var spriteScale = smallerSide * unit / _renderer.bounds.size.y;

                    if (ratio > 1)
                        spriteScale *= ratio;

                    Debug.Log($"spriteScale = {spriteScale}");

                    _renderer.gameObject.transform.localScale = new Vector3(spriteScale, spriteScale, 1);
                }
            }


        }

        void Start()
        {
            // The renderer must be cached before Align reads its bounds. Alignment runs once and
            // does not follow later resizes.
            _renderer = GetComponent<SpriteRenderer>();
            Align();
        }
    }
}
