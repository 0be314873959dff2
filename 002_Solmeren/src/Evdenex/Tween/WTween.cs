/*
 * Drives every tween in the program. A WTween holds timing and callbacks. Update(dt) turns elapsed
 * time into an eased t for the current leg, invokes the update callback and reports whether the
 * tween is still alive. For sequences, Update walks the WAnimStruct steps instead. Builders chain
 * setters, and then either Restart (the caller ticks it) or Start (the WTweenRunner singleton
 * ticks it once a frame and drops it when Update returns false). An owner given to Start ends the
 * tween once that Unity object is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Evdenex.Tween
{
    /// <summary>
    /// One tween: t runs 0..1 (eased) over Duration after a delay, optionally back again (ping-pong)
    /// and repeated. Driven by Update(dt) from its owner, or by the shared runner after Start().
    /// </summary>
    public class WTween
    {
        protected float _duration = 1f;
        protected float _delay;
        protected float _loopDelay;
        protected float _elapsed;
        protected Easing _easing;
        /// <summary>
        /// The number of loops; 0 or less means the tween loops without end.
        /// </summary>
        protected int _loops = 1;
        protected int _loop;
        protected bool _isPingPong;
        protected Action<float> _onUpdate;
        protected Action _onStart;
        protected Action _onEnd;

        Object _owner;
        /// <summary>
        /// Records whether an owner was given, so that a null owner from the start is not mistaken
        /// for one that has been destroyed.
        /// </summary>
        bool _hasOwner;
        List<WAnimStruct> _steps;
        int _step;

        public bool IsPlaying { get; protected set; }
        public bool IsPaused { get; protected set; }
        /// <summary>
        /// Eased value of the current leg, 0..1.
        /// </summary>
        public float Progress { get; private set; }

        public static WTween Run(Action<float> onUpdate)
        {
            return new WTween { _onUpdate = onUpdate };
        }

        public static WTween Alpha(CanvasGroup cg, float from, float to, float duration)
        {
            return Run(t => cg.alpha = Mathf.Lerp(from, to, t)).Duration(duration);
        }

        /// <summary>
        /// A sequence of steps played one after the other by Play.
        /// </summary>
        public static WTween For(WAnimStruct step)
        {
            return new WTween { _steps = new List<WAnimStruct> { step } };
        }

        public WTween Then(WAnimStruct step)
        {
            // Appends to the list created by For; the steps play in the order they were added.
            _steps.Add(step);
            return this;
        }

        public WTween Play(Action<float> progress, Action onEnd)
        {
            _onUpdate = progress;
            _onEnd = onEnd;
            return Start();
        }

        public WTween Duration(float duration)
        {
            _duration = duration;
            return this;
        }

        public WTween SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        public WTween SetEasing(Easing easing)
        {
            _easing = easing;
            return this;
        }

        public WTween SetTiming(Timing timing)
        {
            _duration = timing.dur;
            _delay = timing.dly;
            _easing = timing.easing;
            return this;
        }

        public WTween OnUpdate(Action<float> onUpdate)
        {
            // Adds to the callback set by Run instead of replacing it, so both are invoked.
            _onUpdate += onUpdate;
            return this;
        }

        public WTween OnEnd(Action onEnd)
        {
            _onEnd += onEnd;
            return this;
        }

        /// <summary>
        /// Hands the tween to the shared runner, which ticks it every frame with Time.deltaTime.
        /// </summary>
        public WTween Start()
        {
            Restart();
            WTweenRunner.Add(this);
            return this;
        }

        /// <summary>
        /// As Start, but the tween dies with its owner.
        /// </summary>
        public WTween Start(Object owner)
        {
            _owner = owner;
            // A destroyed Unity object compares equal to null, which is how Update later notices
            // the owner is gone.
            _hasOwner = owner != null;
            return Start();
        }

        /// <summary>
        /// Starts it for a caller that ticks it with Update(dt).
        /// </summary>
        public WTween Restart()
        {
            _elapsed = 0f;
            _loop = 0;
            _step = 0;
            IsPlaying = true;
            IsPaused = false;
            // The start callback fires on every Restart, including each call to Start.
            _onStart?.Invoke();
            return this;
        }

        public WTween Pause(bool flag)
        {
            IsPaused = flag;
            return this;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        /// <summary>
        /// Advances by dt; false once the tween has ended or was stopped.
        /// </summary>
        public virtual bool Update(float dt)
        {
            if (_hasOwner && _owner == null)
                IsPlaying = false;
            if (!IsPlaying)
                return false;
            // While paused, elapsed time does not grow, and returning true keeps the runner
            // ticking it.
            if (IsPaused)
                return true;

            _elapsed += dt;
            // Sequences use their own per-step timing and ignore the delay, loops and ping-pong.
            if (_steps != null)
                return UpdateSteps();

            var legs = _isPingPong ? 2 : 1;
            var span = Mathf.Max(_duration, 0f);
            // The first loop waits for _delay and later loops wait for _loopDelay. Before that
            // time has passed, nothing is invoked.
            var local = _elapsed - (_loop == 0 ? _delay : _loopDelay);
            if (local < 0f)
                return true;

            // Picks the leg from elapsed time, capped at legs. For a ping-pong with 0.5 s legs,
            // local 0.7 gives leg 1 and t 0.4, which is reversed below to 0.6. Local 1.1 gives
            // floor 2.2 = 2, the end. A zero or negative duration jumps straight to the end.
            var leg = span <= 0f ? legs : Mathf.Min(Mathf.FloorToInt(local / span), legs);
            // At the end, t is set to where the motion finishes: 0 for a ping-pong, which has come
            // back, and 1 otherwise. That way the last callback lands exactly on the end value.
            var t = leg >= legs ? (_isPingPong ? 0f : 1f) : (local - leg * span) / span;
            if (leg == 1 && _isPingPong)
                t = 1f - t;
            Progress = Ease(_easing, t);
            _onUpdate?.Invoke(Progress);

            if (leg < legs)
                return true;

            // Each loop counts once its last leg has been reported.
            _loop++;
            if (_loops > 0 && _loop >= _loops)
            {
                IsPlaying = false;
                _onEnd?.Invoke();
                return false;
            }
            // Time past the end of a loop is dropped, so the next loop starts again at t 0 after
            // its loop delay.
            _elapsed = 0f;
            return true;
        }

        bool UpdateSteps()
        {
            var step = _steps[_step];
            // t is clamped, so a long frame finishes the step. A step with no duration completes
            // on its first tick.
            var t = step.duration <= 0f ? 1f : Mathf.Clamp01(_elapsed / step.duration);
            Progress = step.Evaluate(t);
            _onUpdate?.Invoke(Progress);
            if (t < 1f)
                return true;

            // As with loops, time past a step's end is not carried into the next step.
            _elapsed = 0f;
            if (++_step < _steps.Count)
                return true;

            IsPlaying = false;
            _onEnd?.Invoke();
            return false;
        }

        public static float Ease(Easing easing, float t)
        {
            const float s = 1.70158f;
            // Each case maps 0..1 to an eased value that starts at 0 and ends at 1. For example,
            // OutQuad at 0.5 gives 0.75 and InOutQuad at 0.25 gives 0.125.
            switch (easing)
            {
                case Easing.InQuad: return t * t;
                case Easing.OutQuad: return t * (2f - t);
                case Easing.InOutQuad: return t < .5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Easing.InCubic: return t * t * t;
                case Easing.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Easing.InOutCubic: return t < .5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Easing.InQuart: return Mathf.Pow(t, 4f);
                case Easing.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case Easing.InOutQuart: return t < .5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case Easing.InExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Easing.OutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Easing.InOutExpo: return t <= 0f || t >= 1f ? t : t < .5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case Easing.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Easing.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Easing.InOutCirc: return t < .5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Easing.InQuint: return Mathf.Pow(t, 5f);
                case Easing.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case Easing.InOutQuint: return t < .5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                // InBounce mirrors OutBounce in time and value. OutBounce is built from four
                // parabolas, chosen by which part of 0..1 t falls in.
                case Easing.InBounce: return 1f - Ease(Easing.OutBounce, 1f - t);
                case Easing.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
                case Easing.InOutBounce: return t < .5f ? (1f - Ease(Easing.OutBounce, 1f - 2f * t)) / 2f : (1f + Ease(Easing.OutBounce, 2f * t - 1f)) / 2f;
                // The Back curves leave 0..1 on the way. InBack at 0.2 is about −0.046, which is
                // why the lerps in this program use the unclamped forms.
                case Easing.InBack: return t * t * ((s + 1f) * t - s);
                case Easing.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Easing.InOutBack: return t < .5f ? Ease(Easing.InBack, 2f * t) / 2f : (Ease(Easing.OutBack, 2f * t - 1f) + 1f) / 2f;
                // Any easing not listed passes t through unchanged.
                default: return t;
            }
        }
    }

    /// <summary>
    /// One step of a WTween.For sequence: a value read every frame, or an action given the step's t.
    /// </summary>
    public class WAnimStruct
    {
        public float duration;
        readonly Func<float> _value;
        readonly Action<WAnimStruct, float> _act;

        public WAnimStruct(float duration, Func<float> value)
        {
            this.duration = duration;
            _value = value;
        }

        public WAnimStruct(float duration, Action<WAnimStruct, float> act)
        {
            this.duration = duration;
            _act = act;
        }

        public float Evaluate(float t)
        {
            // A step with a value function reports that value and ignores t. Otherwise the action
            // gets the step and t, and t itself is reported.
            if (_value != null)
                return _value();
            _act(this, t);
            return t;
        }
    }

    /// <summary>
    /// Kept across scene loads; ticks every started tween once a frame.
    /// </summary>
    public class WTweenRunner : MonoBehaviour
    {
        static WTweenRunner _ins;
        readonly List<WTween> _tweens = new List<WTween>();

        public static void Add(WTween tween)
        {
            // The runner is created on the first Add and kept across scene loads, so tweens keep
            // running when a scene changes.
            if (_ins == null)
            {
                var go = new GameObject("WTweenRunner");
                DontDestroyOnLoad(go);
                _ins = go.AddComponent<WTweenRunner>();
            }
            // Adding the same tween twice, such as on a second Start, still ticks it only once per
            // frame.
            if (!_ins._tweens.Contains(tween))
                _ins._tweens.Add(tween);
        }

        void Update()
        {
            var dt = Time.deltaTime;
            // It iterates over a copy, so a callback that starts a new tween during this loop does
            // not disturb it. Tweens that end or are stopped are removed after the tick that
            // reports it.
            foreach (var tween in _tweens.ToArray())
                if (!tween.Update(dt))
                    _tweens.Remove(tween);
        }
    }
}
