using TMPro;
using UnityEngine;

namespace Solmeren.Cook
{
    /// <summary>
    /// Shows a preformatted countdown string; the caller does all time formatting.
    /// </summary>
    public class SolmerenCookHudTimer : MonoBehaviour
    {
        public TMP_Text txtTimer;

        /// <summary>
        /// The level's countdown, set by the controller when the level starts.
        /// </summary>
        public SolmerenTimeTracker Tracker { get; set; }
        
        public void SetText (string txt)
        {
            txtTimer.text = txt;
        }

        /// <summary>
        /// Stops the countdown and takes it back to the start.
        /// </summary>
        public void Init ()
        {
            Tracker.Init();
        }

        public void StartTick ()
        {
            Tracker.Reset();
        }

        public void SetTTL (int seconds)
        {
            Tracker.Timeout = seconds;
        }
    }
}
