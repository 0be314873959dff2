using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Evdenex.Generic;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorial : MonoBehaviour {

        public ACICGameController GameController {
            get { return _gc; }
            private set { _gc = value; }
        }

        private ACICGameController _gc;

        public ACICGameTutorPanel panel;

        public ACICGameTutorFinger finger;

        /// <summary>
        /// Seconds before a hint's text appears, so a tap can come first.
        /// </summary>
        public float tappableDelay = 0.5f;

        private List<ACICGameTutorHandlerBase> _handlers;

        /// <summary>
        /// Called once the first level's steps are done.
        /// </summary>
        public Action OnDone { get; set; }

        /// <summary>
        /// The text appears after tappableDelay; the finger is moved to the spot
        /// before its tap animation starts.
        /// </summary>
        public void TapWithText (Vector2 tapPos, string textId) {
            panel.ShowText (textId, tappableDelay);
            finger.transform.position = tapPos;
            finger.Tap (tapPos);
            finger.Show ();
        }

        public void HideAll () {
            finger.Hide ();
            panel.Hide ();
        }

        /// <summary>
        /// Stops every handler and hides the hints.
        /// </summary>
        public void Kill () {
            _handlers = null;
            HideAll ();
        }

        public void Init (ACICGameController gc) {
            GameController = gc;
            panel.Init ();
            finger.Init ();
            // The first level's steps, then the candy jar.
            _handlers = new List<ACICGameTutorHandlerBase> { new ACICGameTutorLevel1 (), new ACICGameTutorCandy () };
            // Init runs after panel and finger Init, so handlers can use both right away.
            _handlers.ForEachSafe (handler => handler.Init (this));
        }

        /// <summary>
        /// Each handler looks at the game every frame and points at what to tap next.
        /// </summary>
        private void Update () {
            _handlers?.ForEach (handler => handler.Handle ());
        }

    }

}
