using System;

namespace Evdenex.Tween
{
    /// <summary>
    /// Tweens a value of T from a start to Value (the target); Lerp gives the value at the current
    /// eased t. Ticked by its owner with Update(dt).
    /// </summary>
    public abstract class InterpolationBase<T>
    {
        protected T _from;
        protected float _t;
        WTween _tween;
        Easing _easing;
        float _duration = 1f;
        float _delay;
        Action<T> _onUpdate;
        Action _onComplete;

        public T Value { get; set; }
        public T Current { get; private set; }

        public abstract T Lerp();

        public InterpolationBase<T> SetEasing(Easing easing)
        {
            _easing = easing;
            return this;
        }

        public InterpolationBase<T> SetValue(T from, T to, float duration, float delay = 0f)
        {
            _delay = delay;
            _from = from;
            Current = from;
            Value = to;
            _duration = duration;
            return this;
        }

        public InterpolationBase<T> OnComplete(Action onComplete)
        {
            _onComplete = onComplete;
            return this;
        }

        public InterpolationBase<T> OnUpdate(Action<T> onUpdate)
        {
            _onUpdate = onUpdate;
            return this;
        }

        /// <summary>
        /// Runs again from the value shown now towards Value, over duration.
        /// </summary>
        public InterpolationBase<T> Reset(float duration)
        {
            _from = Current;
            _duration = duration;
            return this;
        }

        public void Play()
        {
            _tween = WTween.Run(t =>
            {
                _t = t;
                Current = Lerp();
                _onUpdate?.Invoke(Current);
            }).Duration(_duration).SetDelay(_delay).SetEasing(_easing).OnEnd(() => _onComplete?.Invoke()).Restart();
        }

        public void Stop()
        {
            _tween?.Stop();
        }

        public void Update(float dt)
        {
            _tween?.Update(dt);
        }
    }
}
