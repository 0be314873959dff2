using System;
using UnityEngine;
using Evdenex.Generic;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorLevel1 : ACICGameTutorHandlerBase {
        private bool _hasTapCone = false,
                _hasTapIceCream = false,
                _hasComplete = false;

        private int _shownStep = -1;

        /// <summary>
        /// Points at the next step only when the step changes, so it can run every frame.
        /// </summary>
        public override void Handle () {
            var gc = _tutorController.GameController;
            if (_hasComplete) { return; }

            // 1. a cone by tapping the cone stand
            TapCone ();

            // 2. flavors by tapping an ice box
            TapIceCream ();

            // 3. done: the ice cream goes to the customer
            if (_hasTapCone && _hasTapIceCream) {
                Show (2, gc.iceCream.transform.position, TID.ID_ICTUT_ICECREAM_2ND_DONE);
            }
        }

        public override void Init (ACICGameTutorial tutorController) {
            base.Init (tutorController);
            GameController.OnCustomerServed += _ => {
                if (_hasComplete) { return; }
                _hasComplete = true;
                _tutorController.HideAll ();
                _tutorController.OnDone?.Invoke ();
            };
        }

        private void TapCone () {
            _hasTapCone = _tutorController.GameController.iceCream.HasCone;
            if (!_hasTapCone) {
                Show (0, _tutorController.GameController.iceCone.transform.position, TID.ID_ICTUT_CUSTOMER_REQUEST);
            }
        }

        private void TapIceCream () {
            var gc = _tutorController.GameController;
            _hasTapIceCream = gc.iceCream.HasCream;
            if (_hasTapCone && !_hasTapIceCream && _shownStep != 1) {
                // The box holding the first flavor of the customer's ice cream.
                var cream = gc.customer.Order.IceCreams.Find (x => !x.IsServed).CreamIds[0];
                Show (1, gc.iceBoxes.Find (b => b.Model?.name == cream).transform.position, TID.ID_ICTUT_CUSTOMER_REQUEST);
            }
        }

        private void Show (int step, Vector2 pos, string textId) {
            if (_shownStep == step) { return; }
            _shownStep = step;
            _tutorController.TapWithText (pos, textId);
        }
    }
}
