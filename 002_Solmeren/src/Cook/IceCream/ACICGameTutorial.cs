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

        private List<ACICGameTutorHandlerBase> _handlers;

        /// <summary>
        /// The text appears after SolmerenCookUtility.TappableDelay; the finger is moved to the spot
        /// before its tap animation starts.
        /// </summary>
        public void TapWithText (Vector2 tapPos, string textId) {
            panel.ShowText (textId, SolmerenCookUtility.TappableDelay);
            finger.transform.position = tapPos;
            finger.Tap (tapPos);
            finger.Show ();
        }

        public void HideAll () {
            finger.Hide ();
            panel.Hide ();
        }

        public void Init (ACICGameController gc) {
            GameController = gc;
            panel.Init ();
            finger.Init ();
            // Handlers come from the components on the panel object, so adding a handler means
            // adding it there.
            _handlers = panel.GetComponents<ACICGameTutorHandlerBase> ().ToList ();
            // Init runs after panel and finger Init, so handlers can use both right away.
            _handlers.ForEachSafe (handler => handler.Init (this));
        }

    }

}
