using System;
using UnityEngine;
using Evdenex.Tween;

namespace Evdenex.UI
{
    /// <summary>
    /// Small UI effects run on the shared tween runner; Shake hands back the effect so a completion
    /// action can be added.
    /// </summary>
    public struct Dif
    {
        public bool useSlowDown;
        WTween _tween;

        /// <summary>
        /// Rocks the object about z by up to strength degrees, four swings a second; with
        /// useSlowDown the swings die out towards the end.
        /// </summary>
        public static Dif Shake(GameObject go, float duration, float strength, Dif d)
        {
            var slowDown = d.useSlowDown;
            d._tween = WTween.Run(t => go.transform.localEulerAngles =
                    Vector3.forward * strength * Mathf.Sin(t * duration * 8f * Mathf.PI) * (slowDown ? 1f - t : 1f))
                .Duration(duration).Start(go);
            return d;
        }

        public Dif ActionComplete(Action onComplete)
        {
            _tween.OnEnd(onComplete);
            return this;
        }

        /// <summary>
        /// Pops the object in from the offset from to where it stands, after delay.
        /// </summary>
        public static void Comeout(GameObject go, float delay, Vector3 from)
        {
            var place = go.transform.localPosition;
            go.transform.localPosition = place + from;
            WTween.Run(t => go.transform.localPosition = Vector3.LerpUnclamped(place + from, place, t))
                .Duration(.3f).SetDelay(delay).SetEasing(Easing.OutBack).Start(go);
        }
    }
}
