// Stand-in for UnityEngine.AudioClip and AudioSource (records and prints what plays; no sound).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip heard, in order (tests read and clear it).</summary>
        public static readonly List<string> Played = new List<string>();

        static AudioSource() => Host.Cleared += Played.Clear;

        float _time;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            _time = 0f;
            Heard(clip, volume);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // A null clip is skipped without a message, whereas Unity logs an error.
            if (clip != null) Heard(clip, volume * volumeScale);
        }

        public void Stop() { isPlaying = false; _time = 0f; }
        public void Pause() => isPlaying = false;
        public void UnPause() { if (clip != null) isPlaying = true; }

        void Heard(AudioClip c, float v)
        {
            if (v <= 0f) return;
            Played.Add(c.name);
            Console.WriteLine($"[audio] play {c.name}");
        }

        void Update()
        {
            if (!isPlaying || loop) return;
            _time += Time.deltaTime;
            if (clip == null || _time >= clip.length) Stop();
        }
    }
}
