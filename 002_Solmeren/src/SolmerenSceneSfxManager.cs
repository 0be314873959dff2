using System;
using System.Collections.Generic;
using UnityEngine;
using Evdenex;
using Evdenex.Core;
using Evdenex.Utility;

namespace Solmeren
{
    public class SolmerenSceneSfxManager : MonoBehaviour, ISceneAudioController, ISceneController
    {
        public AudioSource audioSource;
        public string resourcePath;

        ISettingsProvider _settingsProvider;
        Dictionary<string, AudioClip> _audioClips;
        List<AudioSource> _loops = new List<AudioSource>();

        float _initVolume;
        float _targetVolume;
        float _inspectorVolume;

        public float Volume
        {
            get => audioSource.volume;
            set => audioSource.volume = value;
        }

        public void ResetVolume()
        {
            audioSource.volume = _initVolume;
            _targetVolume = _initVolume;
        }

        public void FadeOut(float duration = 0.3f, Action onDone = null)
        {
            // Tick speed is the fade duration divided by 360; for the default 0.3 s that is about
            // 0.00083.
            var tickSpeed = (duration / 360);
            _targetVolume = 0;
            Lerpers._(t => audioSource.volume = t, audioSource.volume, 0, duration)
                .AddSpeedTick(tickSpeed, () =>
                {
                    // Forces exact silence at the end instead of trusting the lerp's last value.
                    audioSource.volume = 0;
                    onDone?.Invoke();
                });
        }

        public void Stop()
        {
            audioSource.Stop();
        }

        public bool Play(string name)
        {
            var clip = GetAudioClip(name);
            if (clip == null) return false;
            audioSource.PlayOneShot(clip);
            return true;
        }

        /// <summary>
        /// A looping clip gets a source of its own, faded in from silence over fadeInFor.
        /// </summary>
        public bool Play(string name, bool isLoop, float fadeInFor = 0f)
        {
            if (!isLoop) return Play(name);
            var src = PlayOnOwnSource(name, true);
            if (src == null) return false;
            if (fadeInFor > 0f)
            {
                src.volume = 0f;
                Lerpers._(v => src.volume = v, 0f, _initVolume, fadeInFor).AddSpeedTick(0f, null);
            }
            return true;
        }

        /// <summary>
        /// Plays the clip on a source of its own, handed to onPlay (to stop it, or make it loop).
        /// </summary>
        public void PlayS(string name, Action<AudioSource> onPlay)
        {
            var src = PlayOnOwnSource(name, false);
            if (src != null) onPlay?.Invoke(src);
        }

        /// <summary>
        /// Reuses an idle source of this object, or adds one.
        /// </summary>
        AudioSource PlayOnOwnSource(string name, bool isLoop)
        {
            var clip = GetAudioClip(name);
            if (clip == null) return null;
            var src = _loops.Find(s => !s.isPlaying);
            if (src == null)
            {
                src = gameObject.AddComponent<AudioSource>();
                _loops.Add(src);
            }
            src.clip = clip;
            src.loop = isLoop;
            src.volume = _initVolume;
            src.Play();
            return src;
        }

        public void PauseAll()
        {
            audioSource.Pause();
            _loops.ForEach(s => s.Pause());
        }

        public void UnpauseAll()
        {
            audioSource.UnPause();
            _loops.ForEach(s => s.UnPause());
        }

        public void InitSceneController(ISceneStarter sceneStarter)
        {
            _settingsProvider = sceneStarter.SettingsProvider;
            _inspectorVolume = audioSource.volume;
            _settingsProvider.OnToggleSfxChange += OnSfxToggled;
            // Scales the inspector volume by the player's SFX setting (again on every switch); this
            // product becomes the baseline that ResetVolume and Update restore.
            audioSource.volume *= _settingsProvider.SettingsData.MySFXVolume;
            _initVolume = audioSource.volume;
            _targetVolume = _initVolume;
        }

        void OnSfxToggled(bool flag)
        {
            audioSource.volume = _initVolume = _targetVolume = _inspectorVolume * _settingsProvider.SettingsData.MySFXVolume;
            _loops.ForEach(s => s.volume = _initVolume);
        }

        void OnDestroy()
        {
            if (_settingsProvider != null)
                _settingsProvider.OnToggleSfxChange -= OnSfxToggled;
        }

        void Update()
        {
            // Every frame the volume eases toward its target: the baseline, or silence once FadeOut
            // has run, so a manual Volume change only lasts while it keeps being applied.
            audioSource.volume =
                Mathf.MoveTowards(audioSource.volume, _targetVolume, Ex.GetSmoothStepper(0.1f, 0.05f, 0.1f));
        }

        AudioClip GetAudioClip(string sfxName)
        {
            // Clips are cached by name, including misses: a failed Resources.Load stores null, so
            // a missing clip is looked up only once and Play keeps returning false.
            _audioClips ??= new Dictionary<string, AudioClip>();

            if (!_audioClips.TryGetValue(sfxName, out var clip))
            {
                clip = Resources.Load<AudioClip>($"{resourcePath}/{sfxName}");
                _audioClips[sfxName] = clip;
            }

            return clip;
        }
    }
}
