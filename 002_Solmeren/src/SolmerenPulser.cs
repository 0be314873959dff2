/*
 * Pulses a transform's uniform scale around the x scale captured at construction, driven by a
 * ping-pong value. MULTIPLICATION multiplies that scale by the value, and ADDITION adds the value
 * to it. When the pulse ends, the scale goes back to the captured value. By default the value runs
 * from 1 to 1.1 over 0.5 with multiplication. Update must be called each frame to advance it.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Evdenex.Monetization;
using Evdenex.Tween;

namespace Solmeren
{
    public class SolmerenPulser
    {
        public enum EPulserMode
        {
            ADDITION,
            MULTIPLICATION
        }

        private float _initScale;
        private Transform _target;
        private WPingPong _pingPong;
        private float _from = 1f;
        private float _to = 1.1f;
        private float _duration = 0.5f;
        private EPulserMode _mode = EPulserMode.MULTIPLICATION;

        public bool IsPlaying => _pingPong != null && _pingPong.IsPlaying;

        /// <summary>
        /// With no target, the captured scale is 0 and SetScale does nothing, so only the callbacks
        /// have any effect.
        /// </summary>
        public SolmerenPulser() { }

        public SolmerenPulser(Transform target)
        {
            _target = target;
            // Only x is read, and SetScale writes all axes, so a non-uniform scale becomes uniform
            // once a pulse starts.
            _initScale = target.localScale.x;
        }

        public SolmerenPulser(Transform target, float from, float to, EPulserMode mode) : this(target)
        {
            _from = from;
            _to = to;
            _mode = mode;
        }

        public void SetDuration(float duration)
        {
            _duration = duration;
        }
        
        public void Pulse([Optional] Action onDone)
        {
            Run(_from, _to, _duration, _mode, null, onDone);
        }
        
        public void Pulse(float addScale, float duration, [Optional] Action onDone)
        {
            // Example: addScale 0.2 with a captured scale of 1 moves the scale between 1 and 1.2.
            Run(0f, addScale, duration, EPulserMode.ADDITION, null, onDone);
        }

        /// <summary>
        /// onPeriod gets the pulse value on every tick.
        /// </summary>
        public void Start(Action<float> onPeriod = null, Action onDone = null)
        {
            Run(_from, _to, _duration, _mode, onPeriod, onDone);
        }
        
        public void Update(float dt)
        {
            _pingPong?.Update(dt);
        }

        private void Run(float from, float to, float duration, EPulserMode mode, Action<float> onPeriod, Action onDone)
        {
            // Each call replaces the current ping-pong. The replaced one stops being updated, so
            // its end callback and scale reset never run.
            _pingPong = WPingPong.Call(v =>
            {
                SetScale(mode == EPulserMode.MULTIPLICATION ? _initScale * v : _initScale + v);
                onPeriod?.Invoke(v);
            }, from, to, duration, () =>
            {
                SetScale(_initScale);
                onDone?.Invoke();
            });
        }

        private void SetScale(float s)
        {
            if (_target != null)
                _target.localScale = Vector3.one * s;
        }
    }
}
