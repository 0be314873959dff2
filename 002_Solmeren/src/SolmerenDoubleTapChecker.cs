using System;
using System.Collections.Generic;

namespace Solmeren {
    public class SolmerenDoubleTapChecker {
        private List<DateTime> _taps;
        private double _msFromLast;

        public void Clear() {
            _taps.Clear();
        }

        /// <summary>
        /// Needs at least two stored taps, so the first two taps never count as a double tap.
        /// </summary>
        public bool Tap() {
            var isDoubleTap = false;
            var now = DateTime.Now;

            if (_taps.Count > 1) {
                if ((now - _taps[_taps.Count - 1]).TotalMilliseconds < _msFromLast) {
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
