/*
 * Holds named frame ranges and steps a frame index through the one being played. Play sets the
 * index to the range's from value and fires the start and first step callbacks. Each Update then
 * adds the frame time and advances one frame for each whole duration gathered, wrapping to from on
 * a loop or stopping with callbackDone at the end. The owner reads AnimationDataIndex and
 * IsPlaying to show the matching frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evdenex.Generic
{
    /// <summary>
    /// A frame range played by CAnimations; the callbacks report its start, every frame step and
    /// its end.
    /// </summary>
    [Serializable]
    public class AnimData
    {
        public string id;
        public int from;
        public int to;
        public bool loop;
        public Action callbackStarted;
        public Action<int> callbackStepUpdate;
        public Action callbackDone;
    }

    public static class DefaultData
    {
        public const bool loopAni = true;
    }

    /// <summary>
    /// Steps a frame index through the range of the playing AnimData, one frame per duration
    /// seconds. As a component it runs itself; made with new, its owner calls Update.
    /// </summary>
    public class CAnimations : MonoBehaviour
    {
        public float duration = .1f;
        public List<AnimData> animations = new List<AnimData>();

        /// <summary>
        /// The range being played and the time gathered since the last step; Play resets both, so
        /// calling Play again restarts at from.
        /// </summary>
        AnimData _cur;
        float _elapsed;

        public int AnimationDataIndex { get; private set; }
        public bool IsPlaying { get; private set; }

        public CAnimations() { }

        public CAnimations(Transform owner, float duration)
        {
            this.duration = duration;
        }

        public void AddAnimation(string id, int from, int to)
        {
            animations.Add(new AnimData { id = id, from = from, to = to });
        }

        public void DoAnimation(string id, bool loop, PlayMode mode)
        {
            // Takes the first entry with this id; the loop flag is written into that shared
            // AnimData, so it also applies to later plays of the same entry.
            var data = animations.Find(a => a.id == id);
            data.loop = loop;
            Play(data);
        }

        public AnimData GetData()
        {
            // Adds an empty entry when there is none, so a caller always gets entry 0 to fill in.
            if (animations.Count == 0)
                animations.Add(new AnimData());
            return animations[0];
        }

        public void Play(AnimData data)
        {
            _cur = data;
            _elapsed = 0f;
            AnimationDataIndex = data.from;
            IsPlaying = true;
            data.callbackStarted?.Invoke();
            data.callbackStepUpdate?.Invoke(AnimationDataIndex);
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        public void Update()
        {
            if (!IsPlaying)
                return;
            _elapsed += Time.deltaTime;
            // Runs once per whole duration gathered, so a long frame can step several frames: with
            // duration .1, a .25 s frame steps twice and keeps .05 for the next Update. A duration
            // of 0 or less never steps.
            while (IsPlaying && duration > 0f && _elapsed >= duration)
            {
                _elapsed -= duration;
                if (AnimationDataIndex < _cur.to)
                    AnimationDataIndex++;
                else if (_cur.loop)
                    AnimationDataIndex = _cur.from;
                else
                {
                    // Reached only after the frame at to has shown for a full duration: from 2 to
                    // 4 shows 2, 3 and 4, then stops on the next step with the index left at 4.
                    IsPlaying = false;
                    _cur.callbackDone?.Invoke();
                    return;
                }
                _cur.callbackStepUpdate?.Invoke(AnimationDataIndex);
            }
        }
    }
}
