using Evdenex.Generic;
using Evdenex.Tween;

namespace Solmeren {
    public class SolmerenResponsiveNumber {
        private WObservable<int> _curVal;

        public WObservable<int> CurrentValue { get; private set; }
        private Timing _timing;

        /// <summary>
        /// Stops any running count animation so the new value is not overwritten by later updates.
        /// </summary>
        public void Set(int newValue) {
            if (CurrentValue.Value != newValue) {
                if (_timing != null) {
                    _timing.Stop();
                }

                CurrentValue.Value = newValue;
                CurrentValue.Emit();
            }
        }

        /// <summary>
        /// Adding while an animation runs changes the running timing rather than starting a second
        /// one.
        /// </summary>
        public void Add(int delta) {
            if (delta != 0) {
                if (_timing != null) {
                    _timing.Value += delta;

                    _timing.Reset(delta);
                } else {
                    _timing = new Timing();
                    // Counts from the current value to value plus delta over 3 seconds, emitting
                    // each step, and clears the timing when done.
                    _timing.SetEasing(Easing.Sine.Out).SetValue(CurrentValue.Value, CurrentValue.Value + delta, 3f).OnComplete(() => {
                        _timing = null;
                    }).OnUpdate(v => {
                        CurrentValue.Value = v;
                        CurrentValue.Emit();
                    });
                }

                if (_timing != null) {
                    _timing.Play();
                }
            }
        }

        /// <summary>
        /// The animation advances only when this is called each frame with the elapsed time.
        /// </summary>
        public void Update(float dt) {
            if (_timing != null) {
                _timing.Update(dt);
            }
        }
    }
}
