using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren {
    public class SolmerenDoubleTapChecker {
        private List<DateTime> _taps;
        private double _windowMs;

        /// <param name="window">seconds within which a second tap counts as a double tap</param>
        public SolmerenDoubleTapChecker(float window) {
            _windowMs = window * 1000;
            _taps = new List<DateTime>();
        }

        public void Clear() {
            _taps.Clear();
        }

        /// <summary>
        /// True when the previous tap came less than the window before this one.
        /// </summary>
        public bool Tap() {
            var isDoubleTap = false;
            var now = DateTime.MinValue.AddSeconds(Time.timeAsDouble);

            if (_taps.Count > 0) {
                if ((now - _taps[_taps.Count - 1]).TotalMilliseconds < _windowMs) {
                    isDoubleTap = true;
                }
            }

            _taps.Add(now);

            // Keeps only the last two taps.
            if (_taps.Count > 2) {
                _taps.RemoveAt(0);
            }

            return isDoubleTap;
        }
    }
}
