/*
 * Fades the panel's CanvasGroup from transparent to opaque over 0.17 s with a cubic ease-out, then
 * runs the optional callback.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Solmeren.Cook.IceCream {
    public class ACICEndingFailHudReason : MonoBehaviour {
        public CanvasGroup cg;
        
        public void Init([Optional] Action onDone) {
            LeanTween.value(gameObject, t => cg.alpha = t, 0f, 1f, 0.17f)
                .setEase(LeanTweenType.easeOutCubic)
                .setOnComplete(() => onDone?.Invoke());
        }
    }
}
