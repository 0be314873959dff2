/*
 * Plays talking lines, each made of a sprite and an action, either one by id or as a shuffled
 * sequence of a tag's lines spaced by a repeating timer. A running timer marks a sequence in
 * progress: PlayRandomByTag will not restart it, Play cancels it, and reaching the end of the list
 * clears it and raises OnDone. Update must be called so that the timer can advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evdenex;
using Evdenex.Chrono;
using Evdenex.Utility;
using Evdenex.Core;
using Evdenex.ListExt;

namespace Solmeren
{
    public class SolmerenTalkingController
    {
        Dictionary<string, TalkingData> _data;
        Dictionary<string, List<TalkingData>> _tags;

        int _curIdx;
        List<TalkingData> _sequence;
        TalkingData _curPlaying;
        PeriodicTimer _timer;

        ISceneAudioController _sfx;

        /// <summary>
        /// The lines by tag; each line can also be played alone by its id.
        /// </summary>
        public SolmerenTalkingController(Dictionary<string, List<TalkingData>> tags)
        {
            _tags = tags;
            _data = new Dictionary<string, TalkingData>();
            // When several lines share an id, the one met last is kept.
            foreach (var line in tags.Values.SelectMany(l => l))
                _data[line.id] = line;
        }

        public Action<UnityEngine.Sprite> OnChangeSprite { get; set; }
        public Action OnDone { get; set; }

        public bool Play(string id)
        {
            _timer = null;
            // An unknown id raises OnDone and returns false; a line that is found does not raise
            // OnDone.
            _data.TryGetValue(id, out var data);
            if (data != null)
            {
                OnChangeSprite?.Invoke(data.sprite);

                data.action?.Invoke();
                _curPlaying = data;
                return true;
            }

            OnDone?.Invoke();
            return false;

        }

        /// <summary>
        /// Play Bicara Random By Tag
        /// </summary>
        /// <returns>False: No Data for playing, true: still play the source</returns>
        public bool PlayRandomByTag(string tag)
        {
            // Lewati jika masih bicara
            if (_timer != null) return true;

            var data = GetFromTag(tag);
            _curIdx = 0;

            // An empty or unknown tag is tried as a line id instead.
            if (data == null) return Play(tag);

            data.Shuffle();
            // The shuffled tag lines are played in turn; the id map keeps every line for Play.
            _sequence = data;
            for (var i = 0; i < data.Count; i++)
                _data[data[i].id] = data[i];

            SchedulePlay();
            return true;
        }

        public List<TalkingData> GetFromTag(string tag)
        {
            if (tag.IsEmpty()) return null;
            _tags.TryGetValue(tag, out var list);
            return list;
        }

        public void Update(float dt)
        {
            _timer?.Tick(dt);
        }

        #region Implementation
        void SchedulePlay()
        {
            // Each 2.5 repeat plays one line, so the first line waits for the first repeat.
            _timer = 2.5f.CreateTimerRepeater(WaitPlay);
        }

        void TryPlayNext(TalkingData data, int idx)
        {
            if (data == null)
            {
                OnDone?.Invoke();
                _timer = null;
            }
            else
            {
                OnChangeSprite?.Invoke(data.sprite);
                data.action?.Invoke();
                _curPlaying = data;
                // The index advances only after a line has played.
                _curIdx = idx + 1;
            }
        }

        /// <summary>
        /// Example with three lines: repeats one to three play indices 0, 1 and 2, and the fourth
        /// repeat finds index 3 past the end and finishes. An empty list finishes on the first
        /// repeat.
        /// </summary>
        void WaitPlay()
        {
            // Past the end, null ends the sequence.
            TryPlayNext(_curIdx < _sequence.Count ? _sequence[_curIdx] : null, _curIdx);
        }
        #endregion
    }

    public class TalkingData
    {
        public string id;
        public UnityEngine.Sprite sprite;
        public Action action;
    }
}
