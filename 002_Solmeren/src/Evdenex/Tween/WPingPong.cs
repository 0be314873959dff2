/*
 * Builds on WTween for back-and-forth and looping motions. Each ping-pong runs two legs of
 * _duration, so constructors that take a whole trip halve it. WPingPong maps t onto a float or a
 * Vector3. It can be started on the runner (TweenStart, Play, Start) or only restarted for a
 * caller that ticks it (Call, Reset). WSmoothPingPong is an eased pulse its owner ticks.
 * WTweenCircular is an endless circle. WFade is a one-shot lerp on the runner.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Evdenex.Tween
{
    /// <summary>
    /// A WTween whose t goes 0..1 and back (or one way, for the transform tweens), mapped onto a
    /// float or a Vector3.
    /// </summary>
    public class WPingPong : WTween
    {
        Vector3 _from;
        Vector3 _to;
        Action<Vector3> _onUpdateVec;
        Object _ownerObj;

        public WPingPong()
        {
            _isPingPong = true;
        }

        /// <summary>
        /// The whole trip from..to..from takes duration.
        /// </summary>
        public WPingPong(Vector3 from, Vector3 to, float duration) : this()
        {
            _from = from;
            _to = to;
            // Each leg is half the given time. For example, a duration of 1 gives 0.5 out and 0.5
            // back.
            _duration = duration / 2f;
            // The lambda reads the fields on every tick, so SetCallbackUpdate and Start(to) can
            // change the callback and the target after construction.
            _onUpdate = t => _onUpdateVec?.Invoke(Vector3.LerpUnclamped(_from, _to, t));
        }

        public static WPingPong Create(GameObject owner, int count, float speed)
        {
            // The speed sets the length of one leg: a speed of 2 gives 0.5 s out and 0.5 s back. A
            // count of 0 makes it loop without end.
            return new WPingPong { _ownerObj = owner, _loops = count, _duration = 1f / speed };
        }

        /// <summary>
        /// Started at once for a caller that ticks it with Update(dt).
        /// </summary>
        public static WPingPong Call(Action<float> onUpdate, float from, float to, float duration, Action onDone)
        {
            var pp = new WPingPong { _duration = duration / 2f };
            pp._onUpdate = t => onUpdate(Mathf.LerpUnclamped(from, to, t));
            pp._onEnd = onDone;
            // Restart marks it playing without registering it with the runner, so nothing moves
            // until the caller calls Update.
            pp.Restart();
            return pp;
        }

        public static WPingPong OneWay(Action<float> onUpdate, Action onDone)
        {
            // Not a ping-pong, so t goes 0..1 once and the tween ends there.
            return new WPingPong { _isPingPong = false, _onUpdate = onUpdate, _onEnd = onDone };
        }

        public WPingPong Count(int count)
        {
            _loops = count;
            return this;
        }

        public new WPingPong Progress(Action<float> onProgress, bool isReversed)
        {
            // This replaces any earlier update callback instead of adding to it. When reversed, a
            // progress of 0.2 is reported as 0.8.
            _onUpdate = isReversed ? t => onProgress(1f - t) : onProgress;
            return this;
        }

        /// <summary>
        /// dur is each leg, dly the pause before every pulse after the first.
        /// </summary>
        public WPingPong TimingPingPong(Timing timing)
        {
            _duration = timing.dur;
            _loopDelay = timing.dly;
            _easing = timing.easing;
            return this;
        }

        public WPingPong OnDone(Action onDone)
        {
            _onEnd += onDone;
            return this;
        }

        public WPingPong TweenStart()
        {
            // If the owner given to Create was null, the tween runs without an owner check.
            Start(_ownerObj);
            return this;
        }

        public WPingPong Play(Object owner, float duration)
        {
            _duration = duration;
            Start(owner);
            return this;
        }

        public WPingPong Start(Vector3 to)
        {
            // _to is read by the three-argument constructor's lambda on each tick, so the new
            // target applies from the first frame.
            _to = to;
            Start();
            return this;
        }

        public WPingPong Reset()
        {
            // Restarts from t 0 without adding the tween to the runner.
            Restart();
            return this;
        }

        public void SetCallbackStart(Action onStart)
        {
            _onStart = onStart;
        }

        public void SetCallbackUpdate(Action<Vector3> onUpdate)
        {
            _onUpdateVec = onUpdate;
        }

        public void SetCallbackDone(Action onDone)
        {
            // This replaces the end callbacks, whereas OnDone adds to them.
            _onEnd = onDone;
        }
    }

    /// <summary>
    /// Eased ping-pong ticked by its owner; the callback gets the amplitude times the progress.
    /// </summary>
    public class WSmoothPingPong : WTween
    {
        public float duration
        {
            // The property is the whole trip: setting 1 stores 0.5 per leg, and reading doubles it
            // back.
            get => _duration * 2f;
            set => _duration = value / 2f;
        }

        public WSmoothPingPong(float amplitude, Action<float> onUpdate = null, Action onDone = null)
        {
            _isPingPong = true;
            _duration = .25f;
            _easing = Easing.InOutQuad;
            if (onUpdate != null)
                _onUpdate = t => onUpdate(amplitude * t);
            _onEnd = onDone;
            // The tween is only restarted, not put on the runner, so the owner must tick it. With
            // the default 0.25 s leg, a pulse takes 0.5 s.
            Restart();
        }
    }

    /// <summary>
    /// Endless counter-clockwise circle, speed in revolutions per second.
    /// </summary>
    public class WTweenCircular : WTween
    {
        Object _ownerObj;

        public WTweenCircular(Object owner, Vector2 center, float radius, float speed, Action<Vector2> onUpdate)
        {
            _ownerObj = owner;
            _loops = 0;
            // One loop is one revolution, so a speed of 0.5 gives 2 s per turn. At t 0 the point
            // is center + (radius, 0), and at t 0.25 it is center + (0, radius).
            _duration = 1f / speed;
            _onUpdate = t => onUpdate(center + radius * new Vector2(Mathf.Cos(t * 2f * Mathf.PI), Mathf.Sin(t * 2f * Mathf.PI)));
        }

        public WTweenCircular TweenStart()
        {
            Start(_ownerObj);
            return this;
        }
    }

    public static class WFade
    {
        public static WTween Call(Action<float> onUpdate, float from, float to, float duration, Action onDone)
        {
            // Mathf.Lerp clamps t, so easings that overshoot do not carry the value past from..to.
            return WTween.Run(t => onUpdate(Mathf.Lerp(from, to, t))).Duration(duration).OnEnd(onDone).Start();
        }
    }
}
