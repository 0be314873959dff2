/*
 * Drives an ending screen's show-in progress and locks its buttons until it finishes. Init stores
 * the game controller and result and starts the Showing phase. Update then moves ShowTime from 0
 * to 1 over durationShow seconds and switches to Show. Only after that do NextLevel, Restart and
 * BackOut pass through to the controller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Evdenex.Generic;
using Evdenex.Chrono;

namespace Solmeren.Cook.IceCream {
    /// <summary>
    /// Ending screen actions; each button handler does nothing until the ending is fully shown.
    /// </summary>
    public class ATWEndingBase : MonoBehaviour {

        protected ISolmerenCookGameController _gc;
        protected SolmerenCookEndingStatus _status;

        public string pathRes;
        public float durationShow = 0.35f;
        public float NextHideTime;
        public ATWEndingBaseStatus Status { get; private set; }
        public float ShowTime { get; private set; }
        public float HideTime { get; private set; }
        bool IsLocked => Status != ATWEndingBaseStatus.Show;

        public void NextLevel () {
            if (IsLocked) { return; }

            this.gameObject.SetActive (false);
            _gc.SetNextLevel ();
        }

        public void Restart () {
            if (IsLocked) { return; }
            _gc.Restart ();
        }

        public void BackOut () {
            if (IsLocked) { return; }

            _gc.BackOut ();
        }

        public virtual void Show (SolmerenCookEndingStatus stat) {
        }

        public virtual void Init (ISolmerenCookGameController gc, SolmerenCookEndingStatus stat) {
            _gc = gc;
            _status = stat;
            ShowTime = 0f;
            Status = ATWEndingBaseStatus.Showing;
        }

        protected virtual void Update () {
            // Before Init, Status keeps its default Ready, so every button stays locked.
            if (_gc == null) { return; }

            if (Status != ATWEndingBaseStatus.Showing) { return; }
            // With durationShow 0.35 at 60 fps, each frame adds about 0.048, so Show is reached
            // after about 21 frames; Mathf.Min caps ShowTime at 1.
            ShowTime = Mathf.Min (1f, ShowTime + Time.deltaTime / durationShow);
            if (ShowTime >= 1f) { Status = ATWEndingBaseStatus.Show; }
        }

    }

    public enum ATWEndingBaseStatus { Ready, Showing, Show, Hiding, Hide }
}
