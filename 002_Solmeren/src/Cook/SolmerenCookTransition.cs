/*
 * Fades a CanvasGroup's alpha from its current value to targetAlpha over duration with a LeanTween
 * tween, keeping IsTransitioning true until the tween completes and then running the optional
 * callback.
 */
using System;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// A full-screen fade between scenes: Transit fades the group to targetAlpha over duration.
    /// </summary>
    public class SolmerenCookTransition : MonoBehaviour
    {
        public CanvasGroup cg;
        public float targetAlpha = 1f;
        public float duration = 0.3f;

        public bool IsTransitioning { get; private set; }

        public void Transit()
        {
            Transit(null);
        }

        public void Transit(Action onDone)
        {
            IsTransitioning = true;
            var from = cg.alpha;
            LeanTween.value(gameObject, a => cg.alpha = a, from, targetAlpha, duration).setOnComplete(() => {
                // Cleared before onDone, so a callback that starts another Transit keeps its own
                // true flag.
                IsTransitioning = false;
                onDone?.Invoke();
            });
        }
    }
}
