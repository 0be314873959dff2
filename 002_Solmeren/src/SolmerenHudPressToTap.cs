using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.Audio;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex.Event;
using Evdenex.Generic;
using Evdenex.Tweening;

namespace Solmeren
{
    /// <summary>
    /// Hold-to-fire button: the caller must call InitPress once, then UpdatePress every frame,
    /// since the timer only advances through UpdatePress.
    /// </summary>
    public class SolmerenHudPressToTap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public float durationPress;
        public float scaleStart;
        public float scaleEnd;
        public string sfxPress;
        protected WSfxManager _sfx;

        public System.Action OnTap { set; get; }
        public System.Action OnReset { set; get; }
        public System.Action<float> Progress { set; get; }

        ObservableTimer _timer;

        //-----------------------
        // Interface Implementation
        //-----------------------

        public void OnPointerDown(PointerEventData ed)
        {
            // A press is ignored while a timer is still running, so a second finger cannot restart
            // a hold already in progress.
            if (_timer != null && !_timer.OnComplete)
                return;

            if (!string.IsNullOrEmpty(sfxPress))
            {
                _sfx.AttachAudioClip(sfxPress);
                _sfx.PlayContinous(sfxPress);
            }

            // Tweens from 0 to durationPress over durationPress seconds, so with durationPress 2
            // the Progress values run 0 to 2, not 0 to 1.
            _timer = Timer.TweenFloat(0, durationPress, durationPress, OnProgressUpdate, onComplete: OnProgressComplete);
        }

        public void OnPointerUp(PointerEventData ed)
        {
            // Releasing or leaving before completion only raises OnReset; the timer itself is not
            // destroyed here.
            if (_timer != null && !_timer.OnComplete)
                OnReset?.Invoke();
        }

        public void OnPointerExit(PointerEventData ed)
        {
            if (_timer != null && !_timer.OnComplete)
                OnReset?.Invoke();
        }

        public void Reset()
        {
            // Destroys any running timer before reporting the reset, so OnTap cannot fire
            // afterwards.
            _timer?.Destroy();
            OnReset?.Invoke();
        }

        public virtual void InitPress(ISceneStarter sceneStarter)
        {
            _timer = null;
            _sfx = sceneStarter.GetController<WSfxManager>();
        }

        public void UpdatePress(float dt)
        {
            _timer?.Update(dt);
        }

        void OnProgressUpdate(float t)
        {
            Progress?.Invoke(t);
        }

        void OnProgressComplete()
        {
            OnTap?.Invoke();
        }
    }
}
