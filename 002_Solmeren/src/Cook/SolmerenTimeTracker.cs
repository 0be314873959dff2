using System;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// Counts a level's play time towards its timeout and calls back every tick (or once, when it
    /// does not repeat). Update advances it by the frame time while it runs.
    /// </summary>
    public class SolmerenTimeTracker
    {
        float _initElapsed;
        float _elapsed;
        Action _onTick;
        bool _repeats;
        bool _isRunning;

        public float Elapsed => _elapsed;

        public float Timeout { get; set; }

        public float TimeLeft => Mathf.Max(0f, Timeout - _elapsed);

        public SolmerenTimeTracker(float elapsed, float timeout, Action onTick, bool repeats = false)
        {
            _initElapsed = elapsed;
            _elapsed = elapsed;
            Timeout = timeout;
            _onTick = onTick;
            _repeats = repeats;
        }

        /// <summary>
        /// Back to the starting time, stopped.
        /// </summary>
        public void Init()
        {
            _elapsed = _initElapsed;
            _isRunning = false;
        }

        /// <summary>
        /// Runs on from the time counted so far.
        /// </summary>
        public void Reset()
        {
            _isRunning = true;
        }

        public void Stop()
        {
            _isRunning = false;
        }

        public void Update()
        {
            if (!_isRunning) return;
            _elapsed += Time.deltaTime;
            if (!_repeats) _isRunning = false;
            _onTick?.Invoke();
        }
    }
}
