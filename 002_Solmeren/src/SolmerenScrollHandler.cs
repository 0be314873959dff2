/*
 * Moves a scroll value between limits, reading and writing it only through the Options callbacks.
 * Scroll and AddScroll set a target that Update approaches at Options.Velocity. OnFocus and OnDrag
 * let the pointer move the value directly and cancel that movement, and OnUnfocus can start a new
 * one. Update must be called each frame and writes the position back on every call.
 */
using System;
using UnityEngine;
using Evdenex.Utility;

namespace Solmeren
{
    public class SolmerenScrollHandler
    {
        float _initVelocity;
        float _scrollVelocity;
        int _scrollDirection;
        bool _shouldScroll;
        /// <summary>
        /// CurValue and OnScroll must be set before Value, Scroll, OnDrag or Update is used.
        /// </summary>
        Options _options;
        float _scrollTarget;

        bool _hasDragged;
        float _lastDragPos;
        bool _isFocus;

        public SolmerenScrollHandler(Options options)
        {
            _options = options;
        }

        public float Value => _options.CurValue();

        /// <summary>
        /// Intervensi otomatis (Stopping, Scroll)
        /// </summary>
        public bool Scroll(float to)
        {
            var prevPos = _options.CurValue();
            // The argument is an offset from the current value. Example: at 10 with limits 0 and
            // 20, Scroll(15) aims at 25, is clamped to 20 and gets direction 1. At 20, the same
            // call returns false and changes nothing.
            to = prevPos + to;
            to = Ex.Clamp(to, _options.MinLimit, _options.MaxLimit);
            if (to == prevPos) return false;
            _scrollTarget = to;
            _scrollDirection = to > prevPos ? 1 : -1;
            _scrollVelocity = _options.Velocity;

            _shouldScroll = true;
            return true;
        }

        public void AddScroll(float delta)
        {
            // Zero is dropped here, though Scroll would also return false for it.
            if (delta == 0f) return;
            Scroll(delta);
        }

        /// <summary>
        /// Fokuskan scroll view (memberi intervensi mode momentum scroll - )
        /// </summary>
        public void OnFocus(float pos)
        {
            _hasDragged = false;
            // The focus position is the base for the first drag delta.
            _lastDragPos = pos;
            _scrollDirection = 0;

            _isFocus = true;
            _shouldScroll = false;
        }

        /// <summary>
        /// Drag scroll view (memberi interselect drag scroll)
        /// </summary>
        public void OnDrag(float pos)
        {
            _hasDragged = true;

            _scrollDirection = 0;
            _isFocus = false;
            _shouldScroll = false;

            // The content follows the pointer, within the limits.
            _options.OnScroll(Ex.Clamp(_options.CurValue() + pos - _lastDragPos, _options.MinLimit, _options.MaxLimit));
            _lastDragPos = pos;
        }

        /// <summary>
        /// Scroll awal sebelum pergerakan drag saat focus
        /// </summary>
        public void OnUnfocus(float delta)
        {
            // A scroll still under way keeps its direction, so the release delta is ignored. After
            // a focus or a drag, the direction is 0 and the delta is applied.
            if (_scrollDirection != 0) return;
            Scroll(delta);
        }
        /// <summary>
        /// Bersihkan pengaruh scroll (stop)
        /// </summary>
        public void Clear()
        {
            _shouldScroll = false;
        }

        /// <summary>
        /// Update pergerakan scroll view or swipe menu layout (momentumChange)
        /// </summary>
        public bool Update(float dt)
        {
            if (_isFocus && _hasDragged) return false;
            var curPosition = _options.CurValue();
            var shouldScrollForcing = _shouldScroll;

            // Forced scrolling ends once the position reaches the limit it is heading for.
            if (_shouldScroll && (curPosition >= _options.MaxLimit && _scrollDirection > 0 || curPosition <= _options.MinLimit && _scrollDirection < 0))
                _shouldScroll = false;

            // Example: from 10 toward 20 at velocity 50 and dt 0.1, each step is 5, so the
            // position goes to 15 and then to 20.
            if (_shouldScroll)
                curPosition = Mathf.MoveTowards(curPosition, _scrollTarget, _scrollVelocity * dt);
            else if (_options.Velocity != 0 && _initVelocity != 0)
                curPosition += _scrollDirection * Ex.GetSmoothStepper(_scrollVelocity * dt, _initVelocity, 0.1f);

            // Reaching the target exactly ends the forced scroll. shouldScrollForcing holds
            // whether the forced scroll was active when the frame began.
            var stopped = _shouldScroll && shouldScrollForcing && curPosition == _scrollTarget;

            if (stopped || !_shouldScroll)
            {
                _scrollDirection = 0;
                _shouldScroll = false;
            }

            _options.OnScroll(curPosition);
            // Tells the caller whether a forced scroll ran this frame, including the frame in
            // which it ended.
            return shouldScrollForcing;
        }

        public class Options
        {
            public float MinLimit { get; set; }
            public float MaxLimit { get; set; }
            public float Velocity { get; set; }
            public Func<float> CurValue { get; set; }
            public Action<float> OnScroll { get; set; }            
        }
    }
}
