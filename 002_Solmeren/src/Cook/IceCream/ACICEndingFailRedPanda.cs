/*
 * Slides the image down at x -550 over 0.35 s, then pulses its scale between 0.85 and 1 in an
 * endless ping-pong loop.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream {
    public class ACICEndingFailRedPanda : MonoBehaviour {
        public Image imgTarget;
        
        public void Init() {
            // The eased t maps y from 30 down to -210; at t = 0.5 the image sits at y -90.
            LeanTween.value(gameObject, t => imgTarget.rectTransform.localPosition
                            = new Vector2(-550,
                                Mathf.Lerp(30f, -210f, t)),
                0f, 1f, 0.35f)
                .setEase(LeanTweenType.easeOutCubic)
                .setOnComplete(() => {
                    LeanTween.value(gameObject, t => imgTarget.transform.localScale = Vector3.one * t, 0.85f, 1f, 0.85f)
                        .setEase(LeanTweenType.easeInOutSine)
                        .setLoopPingPong();
                });
        }
    }
}
