/*
 * Fires OnReset repeatedly from a timer that advances only through Tick. The constructor builds
 * the timer, and the timer's callback resets it after each firing.
 */
using System;
using Evdenex.Chrono;
using Evdenex.Utility;

namespace Solmeren
{
    /// <summary>
    /// Jalankan jadwal acak antar jeda waktu yang terjadwal
    /// </summary>
    public class SolmerenScheduler
    {
        ObservableTimer _timer;

        float _durationBetween = 30f;

        public Action OnReset { get; set; }           

        public SolmerenScheduler()
        {
            Reset();
        }

        /// <summary>
        /// Jalankan timer
        /// </summary>
        public void Tick(float dt)
        {
            _timer.Tick(dt);
        }

        #region Implementation

        private void Reset()
        {
            // The random value lies between 30 / 4 = 7.5 and 30 - 5 = 25 and is drawn only once,
            // in the constructor.
            var delay = (float)Ex.rand.RealBetween(_durationBetween / 4, _durationBetween - 5f);
            _timer = _durationBetween.CreateTimer(() =>
            {
                OnReset?.Invoke();
                _timer.Reset();
            }, delay);
        }
        #endregion
    }
}
