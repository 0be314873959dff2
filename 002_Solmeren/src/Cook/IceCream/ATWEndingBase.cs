using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using Evdenex.Generic;
using Evdenex.Chrono;

namespace Solmeren.Cook.IceCream {
    /// <summary>
    /// Ending screen actions; each button handler does nothing while the game controller reports
    /// IsLocked.
    /// </summary>
    public class ATWEndingBase : MonoBehaviour {

        protected ISolmerenCookGameController _gc;

        public void NextLevel () {
            if (SolmerenCookGameController.Instance.IsLocked) { return; }

            // Hidden before asking for the next level so this screen is gone while the new level
            // starts.
            this.gameObject.SetActive (false);
            _gc.FinishLevel_NextLevel ();
        }

        public void Restart () {
            if (SolmerenCookGameController.Instance.IsLocked) { return; }
            _gc.FinishLevel_Restart ();
        }

        public void BackOut () {
            if (SolmerenCookGameController.Instance.IsLocked) { return; }

            _gc.FinishLevel_BackOut ();
        }

        public virtual void Show (SolmerenCookEndingStatus stat) {
        }

        public virtual void Init (ISolmerenCookGameController gc, SolmerenCookEndingStatus stat) {
            _gc = gc;
            if (_gc.AdController != null)
                _gc.AdController.ShowBannerAudience ();
        }

        protected virtual void Update () {
            // Update stays idle until Init has supplied the controller.
            if (_gc == null) { return; }

            _gc.NextLevel_Update (Time.deltaTime);
        }

    }
}
