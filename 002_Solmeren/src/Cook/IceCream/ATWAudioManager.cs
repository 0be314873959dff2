/*
 * Plays looping background music and one-shot sound effects loaded from Resources folders, and
 * follows the settings provider's music and effects toggles. StartSystem sets everything up: it
 * fetches the settings, appends a slash to both folder paths, sets default volumes, starts the
 * music, and then subscribes to the toggles. Music volume changes fade through WFade, while effect
 * volume changes apply at once. Effect clips are all loaded on the first lookup and cached by clip
 * name.
 */
using UnityEngine;
using Evdenex.Core;
using Evdenex.Tween;
using SolmerenCookLoadingController = Solmeren.SolmerenLoading;

namespace Solmeren.Cook.IceCream {

  public class ATWAudioManager : MonoBehaviour, IGlobalAudioManager, ISystem {
    public string bgmPath;

    public string defaultBgm;

    public float durationFade;

    public AudioSource bgmAudioSource;

    public string sfxPath;

    public AudioSource sfxAudioSource;

    public float BgmVolume {
      get => _bgmVolume;
      set {
        _bgmVolume = value;
        // Setting the music volume fades up from 0 to the new value, even when music was already
        // playing.
        FadeBgm(true);
      }
    }
    public float SfxVolume {
      get => _sfxVolume;
      set {
        _sfxVolume = value;
        // This changes the source volume right away, with no fade.
        // With effects toggled off the source stays silent until the toggle is back on.
        sfxAudioSource.volume = _settings?.SettingsData.sfxOn == false ? 0f : value;
      }
    }

    private ISettingsProvider _settings;

    private float _bgmVolume;

    private float _sfxVolume;

    private System.Collections.Generic.Dictionary<string, AudioClip> _sfxClips;

    public bool Play(string audioName) {
      var clip = GetSfxClip(audioName);
      if (clip == null) {
        // A missing clip is logged and reported as false rather than thrown.
        Debug.Log($"Not found sound : {audioName}");
        return false;
      } else {
        // PlayOneShot lets effects overlap, and their loudness follows the source volume set by
        // SfxVolume or the toggle.
        sfxAudioSource.PlayOneShot(clip, 1f);
        return true;
      }
    }

    public void InitSystem() { }

    public void StartSystem(WEngine engine) {
      _settings = WEngine.Settings;
      // Paths are joined by plain concatenation, so this slash separates the folder from the clip
      // name.
      bgmPath = $"{bgmPath}/";
      sfxPath = $"{sfxPath}/";
      // Music starts at a quarter volume and effects at full volume.
      _bgmVolume = 0.25f;
      _sfxVolume = 1f;
      InitBgm();
      _settings.OnToggleMusicChange += OnToggleBgm;
      _settings.OnToggleSfxChange += OnToggleSfx;
      // The handlers are registered first, so any toggle event GetDefault raises reaches them.
      _settings.GetDefault();
    }

    public void UpdateSystem(float dt) { }

    private void InitBgm() {
      bgmAudioSource.volume = _bgmVolume;
      bgmAudioSource.clip = Resources.Load<AudioClip>(bgmPath + defaultBgm);
      if (bgmAudioSource.clip != null) {
        bgmAudioSource.Play();
      } else {
        // When the default clip is not in Resources, the music falls back to the loading screen's
        // clip; if no loading screen is found, the source plays with no clip.
        var lp = FindObjectOfType<SolmerenCookLoadingController>();
        if (lp != null) bgmAudioSource.clip = lp.bgm;
        bgmAudioSource.Play();
      }
    }

    private void OnToggleBgm(bool isOn) {
      FadeBgm(isOn);
    }

    private void OnToggleSfx(bool isOn) {
      // Turning effects back on restores the last SfxVolume, not full volume.
      float t = isOn ? _sfxVolume : 0f;
      sfxAudioSource.volume = t;
    }

    private void FadeBgm(bool flag, System.Action onDone = null) {
      // With a music volume of 0.25, true fades from 0 to 0.25 and false fades from 0.25 to 0,
      // both over durationFade.
      float fromVol = flag ? 0f : _bgmVolume;
      float toVol = flag ? _bgmVolume : 0f;
      WFade.Call((t) => {
        bgmAudioSource.volume = t;
      }, fromVol, toVol, durationFade, onDone);
    }

    private AudioClip GetSfxClip(string name) {
      AudioClip clip = null;
      // The first lookup loads every clip in the folder and scans for the name in the same pass;
      // later lookups only read the dictionary.
      if (_sfxClips == null) {
        _sfxClips = new();
        var clips = Resources.LoadAll<AudioClip>(sfxPath);
        foreach (var cp in clips) {
          // With duplicate names, the cache keeps the first clip loaded.
          if (!_sfxClips.ContainsKey(cp.name)) {
            _sfxClips.Add(cp.name, cp);
          }

          if (cp.name == name) {
            clip = cp;
          }
        }
      } else {
        if (_sfxClips.TryGetValue(name, out AudioClip value)) {
          clip = value;
        }
      }

      return clip;
    }
  }
}
