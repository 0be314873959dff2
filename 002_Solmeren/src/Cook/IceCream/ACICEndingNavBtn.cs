/*
 * Hides a nav button on Init and later reveals it, either at once or by a 0.35 s fade after a
 * delay. Taps are ignored until the button is fully shown.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Solmeren.Cook.IceCream {
    [RequireComponent(typeof(CanvasGroup))]
    public class ACICEndingNavBtn : MonoBehaviour {
        CanvasGroup _cg;
        
        public void Show(float delay, [Optional] Action onDone) {
            // Taps are blocked for the whole delay and fade, so a half-visible button can't be
            // pressed.
            _cg.blocksRaycasts = false;
            LeanTween.value(gameObject, t => _cg.alpha = t, 0f, 1f, 0.35f)
                .setEase(LeanTweenType.easeInOutSine)
                .setDelay(delay)
                .setOnComplete(() => {
                    _cg.blocksRaycasts = true;
                    onDone?.Invoke();
                });
        }
        
        public void ShowImmediately() {
            _cg.alpha          = 1f;
            _cg.blocksRaycasts = true;
        }

        public void Init() {
            // Show and ShowImmediately depend on this cached CanvasGroup, so Init must run first.
            _cg = GetComponent<CanvasGroup>();
            _cg.alpha          = 0f;
            _cg.blocksRaycasts = false;
        }
    }
}
