/*
 * Scales a RectTransform once at start so its size delta matches its parent's, then adds a fixed
 * offset to x and y.
 */
using UnityEngine;

namespace Solmeren {
    [RequireComponent(typeof(RectTransform))]
    public class SolmerenFitToParent : MonoBehaviour {
        public float offset;

        private void Start() {
            var p = GetComponent<RectTransform>().parent.gameObject;

            var scaler = GetComponent<RectTransform>();
            var parentRect = p.GetComponent<RectTransform>();

            // For example, a parent 200 wide, a child 100 wide and an offset of 0.1 give an x
            // scale of 2.1. z stays at 1.
            scaler.localScale = new Vector3(
                    parentRect.sizeDelta.x / scaler.sizeDelta.x,
                    parentRect.sizeDelta.y / scaler.sizeDelta.y,
                    1f) + new Vector3(offset, offset, 0f);
        }
    }
}
