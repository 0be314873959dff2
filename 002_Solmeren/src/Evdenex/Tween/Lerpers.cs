using System;
using UnityEngine;

namespace Evdenex
{
    /// <summary>
    /// A WTween that moves a value from..to over duration, applied at most once per tick interval.
    /// </summary>
    public class Lerpers : Tween.WTween
    {
        float _tick;
        float _acc;

        public static Lerpers _(Action<float> onUpdate, float from, float to, float duration)
        {
            var l = new Lerpers { _duration = duration };
            l._onUpdate = t => onUpdate(Mathf.Lerp(from, to, t));
            return l;
        }

        public Lerpers AddSpeedTick(float tick, Action onDone)
        {
            _tick = tick;
            _acc = 0f;
            OnEnd(onDone);
            Start();
            return this;
        }

        public override bool Update(float dt)
        {
            _acc += dt;
            if (_acc < _tick)
                return IsPlaying;
            dt = _acc;
            _acc = 0f;
            return base.Update(dt);
        }
    }
}
