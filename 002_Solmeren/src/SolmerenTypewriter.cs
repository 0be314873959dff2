using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren
{
    /// <summary>
    /// Types one text out, one character per given duration.
    /// </summary>
    public class SolmerenTypewriter
    {
        string _text;
        float _charDuration;
        float _typed;
        Action _onDone;

        public SolmerenTypewriter(List<string> texts)
        {
            Texts = texts;
        }

        public List<string> Texts { get; private set; }

        /// <summary>
        /// Called when Skip cuts the typing short.
        /// </summary>
        public Action OnSkip { get; set; }

        /// <summary>
        /// The part of the text typed so far.
        /// </summary>
        public string Text => _text?.Substring(0, Mathf.Min((int)_typed, _text.Length));

        public bool IsDone => _text == null || _typed >= _text.Length;

        public void Start(string text, float charDuration, Action onDone)
        {
            _text = text;
            _charDuration = charDuration;
            _typed = 0;
            _onDone = onDone;
        }

        /// <summary>
        /// True when the text was already typed out; otherwise completes it, reports the skip and
        /// done, and returns false.
        /// </summary>
        public bool Skip()
        {
            if (IsDone) return true;
            _typed = _text.Length;
            OnSkip?.Invoke();
            _onDone?.Invoke();
            return false;
        }

        /// <summary>
        /// True on the frame the text gets typed out.
        /// </summary>
        public bool Update(float dt)
        {
            if (IsDone) return false;
            _typed += dt / _charDuration;
            return IsDone;
        }
    }
}
