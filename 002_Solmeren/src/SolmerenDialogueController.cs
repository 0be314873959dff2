/*
 * Steps through a list of dialogue chunks, handing each chunk's text to a typewriter and
 * publishing it through CurText while raising callbacks with the current index. Call SetModel
 * first, then Start to type chunk CurTextIdx, then Update every frame; Next, Skip and SkipOrNext
 * advance. SetModel does not reset CurTextIdx, so a second model continues from the old index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex;
using Evdenex.Generic;
using Evdenex.ListExt;
using Time = UnityEngine.Time;

namespace Solmeren
{
    public class SolmerenDialogueController
    {
        public class Options
        {
            float _typeDuration = 0.04f;

            public float TypeDuration
            {
                set => _typeDuration = value;
                get => _typeDuration;
            }
        }

        public Action<int> OnSkip { get; set; }

        public Action<int> OnNext { get; set; }

        public Action<int> OnWriterDone { get; set; }

        public Action<int> OnComplete { get; set; }

        public WObservable<string> CurText { get; private set; }

        public int CurTextIdx { get; private set; }

        public SolmerenDialogueController(Options options)
        {
            CurText = new WObservable<string>();
            _options = options;
        }

        /// <summary>
        /// False with no model; with three chunks, true only while CurTextIdx is 2.
        /// </summary>
        public bool IsLastChunk => _curTexts != null && (CurTextIdx == _curTexts.Count - 1);

        List<SolmerenDialogueChunkModel> _curTexts;
        Options _options;
        SolmerenTypewriter _writer;

        public SolmerenDialogueController SetModel(List<SolmerenDialogueChunkModel> texts)
        {
            _curTexts = texts;

            var chunks = _curTexts.Map(x => x.Text);
            _writer = new SolmerenTypewriter(chunks);
            // The typewriter's skip is forwarded with the index that is current when it fires.
            _writer.OnSkip = () => OnSkip?.Invoke(CurTextIdx);

            return this;
        }

        /// <summary>
        /// If type-writer was able to finish text-writing -> go to next
        /// This is designed for pointer-clicking, NOT Next!
        /// </summary>
        public bool SkipOrNext() => _writer.Skip() ? Next() : false;

        /// <summary>
        /// On the last chunk fires OnComplete and returns false; otherwise advances,
        /// fires OnNext, then starts typing the new chunk.
        /// </summary>
        public bool Next()
        {
            if (IsLastChunk) { OnComplete?.Invoke(CurTextIdx); return false; }

            CurTextIdx++;
            OnNext?.Invoke(CurTextIdx);
            WriteText(_curTexts[CurTextIdx].Text);

            return true;
        }

        public void Skip()
        {
            // Advances only when the typewriter's Skip returns false, the opposite condition from
            // SkipOrNext.
            if (_writer.Skip() == false)
                Next();
        }

        /// <summary>
        /// Reports the current index and starts typing its chunk.
        /// </summary>
        public void Start()
        {
            OnNext?.Invoke(CurTextIdx);
            WriteText(_curTexts[CurTextIdx].Text);
        }

        public void Update(float dt)
        {
            // Writer-done is reported both through the callback passed in WriteText and whenever
            // Update returns true.
            if (_writer.Update(dt)) NotifyWriterDone();
        }

        void WriteText(string t)
        {
            _writer.Start(t, _options.TypeDuration, NotifyWriterDone);
            // CurText changes after typing starts, so observers see the new text with the writer
            // already running.
            CurText.Value = t;
        }

        void NotifyWriterDone() => OnWriterDone?.Invoke(CurTextIdx);
    }
}
