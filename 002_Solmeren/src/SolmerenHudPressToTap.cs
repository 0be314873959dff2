/*
 * Turns a pointer press into a timed hold. Pressing starts a 0-to-1 tween over durationPress
 * seconds that grows the object and reports progress, and OnTap is raised only if the hold reaches
 * the end. Lifting the pointer or leaving the object first calls Reset. InitPress must run before
 * a press so the audio controller is set, and UpdatePress feeds each frame's delta to the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex.Generic;

namespace Solmeren
{
    public class SolmerenHudPressToTap : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public float durationPress;
        public float scaleStart;
        public float scaleEnd;
        public string sfxPress;
        protected ISceneAudioController _sfx;

        public System.Action OnTap { set; get; }
        public System.Action OnReset { set; get; }
        public System.Action<float> Progress { set; get; }

        ObservableTimer _timer;
        AudioSource _pressSound;

        //-----------------------
        // Interface Implementation
        //-----------------------

        public void OnPointerDown(PointerEventData ed)
        {
            // A press while a hold is still running is ignored; a new hold starts only when there
            // is no timer or the last one's OnComplete is true.
            if (_timer != null && !_timer.OnComplete)
                return;

            if (!string.IsNullOrEmpty(sfxPress))
            {
                // The sound is set to loop and kept, so Reset or completion can stop it.
                _sfx.PlayS(sfxPress, s => { s.loop = true; _pressSound = s; });
            }

            // Tweens from 0 to 1 over durationPress seconds.
            _timer = Timer.TweenFloat(0, 1, durationPress, OnProgressUpdate, onComplete: OnProgressComplete);
        }

        public void OnPointerUp(PointerEventData ed)
        {
            // Releasing or leaving before completion stops the timer and raises OnReset.
            if (_timer != null && !_timer.OnComplete)
                Reset();
        }

        public void OnPointerExit(PointerEventData ed)
        {
            if (_timer != null && !_timer.OnComplete)
                Reset();
        }

        public void Reset()
        {
            _timer?.Destroy();
            _timer = null;
            _pressSound?.Stop();
            // Restores the starting size, the same size the tween gives at t = 0.
            transform.localScale = Vector3.one * scaleStart;
            OnReset?.Invoke();
        }

        public virtual void InitPress(ISceneStarter sceneStarter)
        {
            _timer = null;
            _sfx = sceneStarter.GetSceneController<ISceneAudioController>();
        }

        public void UpdatePress(float dt)
        {
            _timer?.Update(dt);
        }

        void OnProgressUpdate(float t)
        {
            // The button grows from scaleStart to scaleEnd over the hold.
            transform.localScale = Vector3.one * Mathf.Lerp(scaleStart, scaleEnd, t);
            Progress?.Invoke(t);
        }

        void OnProgressComplete()
        {
            _pressSound?.Stop();
            OnTap?.Invoke();
        }
    }
}
