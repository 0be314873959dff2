/*
 * Scales a RectTransform uniformly once at start so the reference width fits the screen, then
 * scales its vertical anchored offset by the same factor.
 */
using UnityEngine;

namespace Solmeren {
    [RequireComponent(typeof(RectTransform))]
    public class SolmerenAspectScaler : MonoBehaviour {
        public float referenceWidth;

        private void Start() {
            var rt = GetComponent<RectTransform>();

            var screenAspect = (float)Screen.width / Screen.height;
            // The scale is the smaller of the reference width and the reference width times the
            // aspect, over the screen width. For example, a reference of 1080 on a 1920x1080
            // screen gives min(1080, 1920) / 1920 = 0.5625.
            var s = Mathf.Min(referenceWidth, referenceWidth * screenAspect) / Screen.width;

            rt.localScale = new Vector3(s, s, s);

            var p = rt.anchoredPosition;
            p.y *= s;

            rt.anchoredPosition = p;
        }
    }
}
