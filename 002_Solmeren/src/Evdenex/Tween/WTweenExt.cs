/*
 * Shortcuts that build tweens for common cases. The Tween overloads and Punch start on the runner,
 * tied to an owner. CircularProgress and the transform tweens return tweens for the caller to
 * start. CurveUtils and TweenUtils also hold plain interpolation helpers that compute a value from
 * a given t.
 */
using System;
using UnityEngine;

namespace Evdenex.Tween
{
    public static class WTweenExt
    {
        public static WTween Tween(this MonoBehaviour owner, float from, float to, Timing timing, Action<float> onUpdate, Action onDone)
        {
            // Unclamped, so easings that overshoot, such as the Back family, carry the value past
            // from and to.
            return WTween.Run(t => onUpdate(Mathf.LerpUnclamped(from, to, t))).SetTiming(timing).OnEnd(onDone).Start(owner);
        }

        public static WTween Tween(this MonoBehaviour owner, Vector2 from, Vector2 to, Timing timing, Action<Vector2> onUpdate, Action onDone)
        {
            return WTween.Run(t => onUpdate(Vector2.LerpUnclamped(from, to, t))).SetTiming(timing).OnEnd(onDone).Start(owner);
        }

        public static WTweenCircular CircularProgress(this MonoBehaviour owner, Vector2 center, float radius, float speed, Action<Vector2> onUpdate)
        {
            // Not started: the caller calls TweenStart to put it on the runner.
            return new WTweenCircular(owner, center, radius, speed, onUpdate);
        }

        /// <summary>
        /// One-way t 0..1 for the caller to scale with; run with Play(owner, duration).
        /// </summary>
        public static WPingPong LocalScaleTween(this Transform target, Action<float> onUpdate, Action onDone = null)
        {
            return WPingPong.OneWay(onUpdate, onDone);
        }

        public static WPingPong LocalMoveTween(this Transform target, Vector3 from, Vector3 to, Action onDone = null)
        {
            // Writes the local position on each tick, then stops at to. It does nothing until
            // Play(owner, duration) or TweenStart starts it.
            return WPingPong.OneWay(t => target.localPosition = Vector3.LerpUnclamped(from, to, t), onDone);
        }
    }

    public static class CurveUtils
    {
        /// <summary>
        /// Smoothed lerp from..to with t measured in 0..duration.
        /// </summary>
        public static Vector2 SolmerenSlerp(Vector2 from, Vector2 to, float duration, float t)
        {
            // SmoothStep clamps its input, so t beyond duration holds at to. A quarter of the way,
            // SmoothStep gives 0.15625, so movement starts slowly. A zero or negative duration
            // returns to.
            return Vector2.Lerp(from, to, Mathf.SmoothStep(0f, 1f, duration <= 0f ? 1f : t / duration));
        }

        /// <summary>
        /// Maps t from min..max onto from..to.
        /// </summary>
        public static float SolmerenLerpRange(float from, float to, float min, float max, float t)
        {
            // InverseLerp clamps to 0..1. For example, from 0 to 100 over 10..20, t 15 gives 50
            // and t 25 gives 100. If min equals max, the result is from.
            return Mathf.Lerp(from, to, Mathf.InverseLerp(min, max, t));
        }
    }

    public static class TweenUtils
    {
        /// <summary>
        /// Scales target out by punch and back over duration; the tween dies with owner.
        /// </summary>
        public static WTween Punch(GameObject owner, Action onStart, Transform target, Vector3 punch, float duration, Action onDone)
        {
            var initScale = target.localScale;
            onStart?.Invoke();
            // The scale is captured before onStart runs. Sin(t·π) is 0 at t 0, peaks at t 0.5 and
            // returns to 0 on the final tick, where t is 1. So the target starts and ends at the
            // captured scale.
            return WTween.Run(t => target.localScale = initScale + punch * Mathf.Sin(t * Mathf.PI))
                .Duration(duration).OnEnd(onDone).Start(owner);
        }
    }
}
