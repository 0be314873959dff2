using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Evdenex.Core;

namespace Evdenex.Chrono
{
    public enum EChronoType
    {
        Scaled
    }

    /// <summary>
    /// Counts Duration seconds once started. Time advances by what the owner passes to
    /// Update/Tick/Poll (no argument: Time.deltaTime); a started timer its owner never advances is
    /// advanced by the engine each frame. Stop, Cancel, Destroy and Kill end it without
    /// completing; on completion OnComplete turns true and the callback, OnCompleted,
    /// OnPassTimerDone and OnDone are raised.
    /// </summary>
    public class ObservableTimer
    {
        public float Duration { get; set; }
        /// <summary>
        /// When above zero, time is counted in steps of this many seconds.
        /// </summary>
        public float Interval { get; set; }
        public bool IsPaused { get; private set; }
        public bool OnComplete { get; private set; }
        public WTimerEvent OnDone { get; }

        public event Action OnCompleted;
        public event Action OnPassTimerDone;

        internal bool IsRunning { get; private set; }
        internal bool IsOwnerDriven { get; private set; }
        internal int StartFrame { get; private set; }

        protected bool _repeat;
        Action<ObservableTimer> _onDone;
        Action<float> _onProgress;
        float _elapsed;
        float _pending;

        public ObservableTimer()
        {
            OnDone = new WTimerEvent(this);
        }

        public ObservableTimer(long durationMs, long intervalMs) : this()
        {
            Duration = durationMs / 1000f;
            Interval = intervalMs / 1000f;
        }

        public ObservableTimer(float duration, Action<ObservableTimer> onDone) : this()
        {
            Duration = duration;
            _onDone = onDone;
        }

        public ObservableTimer(EChronoType type, float duration) : this()
        {
            Duration = duration;
        }

        /// <summary>
        /// Starts a timer that calls onDone after delay seconds.
        /// </summary>
        public static ObservableTimer Schedule(float delay, Action onDone)
        {
            var timer = new ObservableTimer();
            timer.Duration = delay;
            timer.Start(onDone);
            return timer;
        }

        public static ObservableTimer after(float duration, Action onDone) => Schedule(duration, onDone);

        internal ObservableTimer OnProgress(Action<float> onProgress)
        {
            _onProgress = onProgress;
            return this;
        }

        internal ObservableTimer Skip(float seconds)
        {
            _elapsed = seconds;
            return this;
        }

        public void SetDuration(float duration) => Duration = duration;

        /// <summary>
        /// Resumes a paused timer, otherwise starts it from zero.
        /// </summary>
        public void Start()
        {
            if (IsRunning && IsPaused)
            {
                IsPaused = false;
                return;
            }
            _elapsed = 0f;
            _pending = 0f;
            OnComplete = false;
            IsPaused = false;
            IsRunning = true;
            StartFrame = Time.frameCount;
            WEngine.Ins?.TimerCtrl.Add(this);
        }

        public void Start(float duration)
        {
            Duration = duration;
            Restart();
        }

        /// <summary>
        /// Restarts with onDone as the completion callback, replacing the previous one.
        /// </summary>
        public void Start(Action onDone)
        {
            _onDone = _ => onDone?.Invoke();
            Restart();
        }

        public void StartTimer() => Restart();

        /// <summary>
        /// Back to zero and running.
        /// </summary>
        public void Reset() => Restart();

        public void Pause() => IsPaused = true;

        public void Stop()
        {
            IsRunning = false;
            IsPaused = false;
            _elapsed = 0f;
        }

        public void Cancel() => Stop();
        public void Destroy() => Stop();
        public void Kill() => Stop();

        public void Update(float dt) => Advance(dt, true);
        public void Update() => Advance(Time.deltaTime, true);
        public void Tick(float dt) => Advance(dt, true);
        public void Tick() => Advance(Time.deltaTime, true);
        public void Poll(float dt) => Advance(dt, true);

        void Restart()
        {
            Stop();
            Start();
        }

        /// <summary>
        /// Returns true when a period completed during this step.
        /// </summary>
        internal bool Advance(float dt, bool byOwner)
        {
            IsOwnerDriven |= byOwner;
            if (!IsRunning || IsPaused) return false;
            _pending += dt;
            if (Interval > 0f && _pending < Interval) return false;
            var step = Interval > 0f ? Interval * Mathf.Floor(_pending / Interval) : _pending;
            _pending -= step;
            _elapsed += step;
            _onProgress?.Invoke(Duration > 0f ? Mathf.Clamp01(_elapsed / Duration) : 1f);
            if (_elapsed < Duration) return false;
            if (_repeat)
                _elapsed = Duration > 0f ? _elapsed % Duration : 0f;
            else
            {
                IsRunning = false;
                OnComplete = true;
            }
            _onDone?.Invoke(this);
            OnCompleted?.Invoke();
            OnPassTimerDone?.Invoke();
            OnDone.Emit();
            return true;
        }
    }

    /// <summary>
    /// A timer that completes every Duration seconds until stopped.
    /// </summary>
    public class PeriodicTimer : ObservableTimer
    {
        public PeriodicTimer(EChronoType type, float period) : base(type, period)
        {
            _repeat = true;
        }

        internal PeriodicTimer(float period, Action onPeriod) : base(period, _ => onPeriod())
        {
            _repeat = true;
        }

        /// <summary>
        /// Advances by Time.deltaTime and calls onPeriod when a period passed.
        /// </summary>
        public void Tick(Action onPeriod)
        {
            if (Advance(Time.deltaTime, true)) onPeriod?.Invoke();
        }
    }

    /// <summary>
    /// Listeners of a timer's completion; each stays for the given number of calls, or for good
    /// when it is zero.
    /// </summary>
    public class WTimerEvent
    {
        readonly ObservableTimer _timer;
        readonly List<(Action<ObservableTimer> listener, float calls)> _listeners = new List<(Action<ObservableTimer>, float)>();

        public WTimerEvent(ObservableTimer timer)
        {
            _timer = timer;
        }

        public void Add(Action<ObservableTimer> listener, float calls = 0f) => _listeners.Add((listener, calls));

        public void Emit()
        {
            var listeners = _listeners.ToArray();
            _listeners.Clear();
            foreach (var (listener, calls) in listeners)
                if (calls != 1f) _listeners.Add((listener, calls > 1f ? calls - 1f : 0f));
            foreach (var (listener, _) in listeners)
                listener(_timer);
        }
    }

    /// <summary>
    /// Held by WEngine: advances each frame the running timers that no owner advances, from the
    /// frame after they start.
    /// </summary>
    public class WTimerCtrl
    {
        readonly List<ObservableTimer> _timers = new List<ObservableTimer>();

        public void Add(ObservableTimer timer)
        {
            if (!_timers.Contains(timer)) _timers.Add(timer);
        }

        public void StopTimer(ObservableTimer timer) => timer?.Stop();

        public void Tick(float dt)
        {
            _timers.RemoveAll(t => !t.IsRunning || t.IsOwnerDriven);
            foreach (var timer in _timers.ToArray())
                if (timer.StartFrame != Time.frameCount) timer.Advance(dt, false);
        }
    }

    public static class Timer
    {
        /// <summary>
        /// Runs onUpdate with values from `from` to `to` over duration seconds, then onComplete.
        /// </summary>
        public static ObservableTimer TweenFloat(float from, float to, float duration, Action<float> onUpdate, Action onComplete = null)
        {
            var timer = new ObservableTimer().OnProgress(t => onUpdate?.Invoke(Mathf.Lerp(from, to, t)));
            timer.Duration = duration;
            timer.Start(onComplete);
            return timer;
        }
    }

    public static class ChronoExtensions
    {
        /// <summary>
        /// A started timer of this many seconds whose first run ends after delay seconds instead.
        /// </summary>
        public static ObservableTimer CreateTimer(this float duration, Action onDone, float delay)
        {
            var timer = new ObservableTimer();
            timer.Duration = duration;
            timer.Start(onDone);
            return timer.Skip(duration - delay);
        }

        public static PeriodicTimer CreateTimerRepeater(this float period, Action onPeriod)
        {
            var timer = new PeriodicTimer(period, onPeriod);
            timer.Start();
            return timer;
        }
    }

    /// <summary>
    /// A coroutine that waits the given seconds and then runs onDone.
    /// </summary>
    public class WWait : IEnumerator
    {
        readonly float _seconds;
        readonly Action _onDone;
        int _step;

        public WWait(float seconds, Action onDone)
        {
            _seconds = seconds;
            _onDone = onDone;
        }

        public object Current { get; private set; }

        public bool MoveNext()
        {
            if (_step++ == 0)
            {
                Current = new WaitForSeconds(_seconds);
                return true;
            }
            if (_step == 2) _onDone?.Invoke();
            return false;
        }

        public void Reset() => _step = 0;
    }
}
