/*
 * Shows an integer that counts toward its target over time instead of jumping. CurrentValue
 * carries the displayed number and calls onChange on each step. An interpolation runs only while a
 * count is under way and advances only when Update is called with the frame time. Set jumps
 * straight to a value, while Add and the Value setter start a count or extend the running one.
 */
using System;
using Evdenex.Generic;
using Evdenex.Tween;

namespace Solmeren {
    public class SolmerenResponsiveNumber {
        private WObservable<int> _curVal;

        public WObservable<int> CurrentValue { get; private set; }
        /// <summary>
        /// Non-null only while counting. The completion handler clears it, and so does Set.
        /// </summary>
        private InterpolationInt _timing;
        private float _duration;
        private float _delay;

        /// <param name="duration">seconds per unit of change</param>
        public SolmerenResponsiveNumber(float duration, float delay, Action<int> onChange) {
            _duration = duration;
            _delay = delay;
            // The display starts at 0 with onChange attached.
            CurrentValue = _curVal = new WObservable<int>(onChange, 0);
        }

        /// <summary>
        /// The value counted towards; setting it counts there from the value shown.
        /// </summary>
        public int Value {
            get => _timing != null ? _timing.Value : CurrentValue.Value;
            // Adds the difference from the target. If the count is heading to 10 and Value is set
            // to 12, Add(2) runs.
            set => Add(value - Value);
        }

        /// <summary>
        /// Jumps at once and cancels any running count. If the display already equals newValue, an
        /// active count is left running.
        /// </summary>
        public void Set(int newValue) {
            if (CurrentValue.Value != newValue) {
                if (_timing != null) {
                    _timing.Stop();
                    _timing = null;
                }

                CurrentValue.Value = newValue;
            }
        }

        public void Add(int delta) {
            if (delta != 0) {
                if (_timing != null) {
                    // Retargets the running count, then restarts its time from the remaining
                    // distance. With 3 shown, a target of 8 and Add(4), the target becomes 12 and
                    // the time is 9 times the duration.
                    _timing.Value += delta;

                    _timing.Reset(Math.Abs(_timing.Value - CurrentValue.Value) * _duration);
                } else {
                    _timing = new InterpolationInt();
                    // Counts from the current value to value plus delta, duration per unit, emitting
                    // each step, and clears the timing when done.
                    _timing.SetEasing(Easing.OutQuad).SetValue(CurrentValue.Value, CurrentValue.Value + delta, Math.Abs(delta) * _duration, _delay).OnComplete(() => {
                        _timing = null;
                    }).OnUpdate(v => {
                        CurrentValue.Value = v;
                    });
                }

                // Both branches end here, so a new or retargeted count is started.
                if (_timing != null) {
                    _timing.Play();
                }
            }
        }

        /// <summary>
        /// Without these calls the count never advances.
        /// </summary>
        public void Update(float dt) {
            if (_timing != null) {
                _timing.Update(dt);
            }
        }
    }
}
