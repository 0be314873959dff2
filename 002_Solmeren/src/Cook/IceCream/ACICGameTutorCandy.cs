using System;

using UnityEngine;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorCandy : ACICGameTutorHandlerBase {

        private ACICSystem _sys;

        private bool _isDone = false,
                     _hasTapCone = false,
                     _hasTapIceCream = false,
                     _hasComplete = false;

        /// <summary>
        /// A waiting candy-topping customer takes priority; the later steps run only when none is
        /// found.
        /// </summary>
        public override void Handle () {
            _sys = GameController.ICSystem;

            foreach (var item in _sys.Customers) {
                // Adventure requests are left out of this hint.
                if (item.Request.IsAdvanture) { continue; }
                if (item.Request.Main != EIceCreamMainType.Sweet) { continue; }

                if (item.Request.Topping == EIceCreamToppingType.Candy) {
                    this._tutorController.TapWithText (item.View.transform.position, TID.ID_ICTUT_CANDY_TOPCUSTOMER);
                    return;
                }
            }

            // tap box choco
            TapChocoBox ();

            // tap one of ice creame
            TapIceCream ();

            // tap complete
            _tutorController.TapWithText (_sys.IceCreamEditor.View.TapCompleteView.transform.position, TID.ID_ICTUT_CANDY_TAP_COMPLETE);
            // Once the customer limit is reached, a second hint replaces the tap-complete text
            // with the complete-now one.
            if (_sys.Customers.IsLimitReached ()) {
                _tutorController.TapWithText (_sys.IceCreamEditor.View.TapCompleteView.transform.position, TID.ID_ICTUT_CANDY_COMPLETE_NOW);
            }
        }

        public override void Init (ACICGameTutorial tutorController) {
            base.Init (tutorController);
            _sys = GameController.ICSystem;
        }

        private void TapChocoBox () {
            // The flag is set either by the tap below or by the editor already holding a sweet
            // item in range 12 to 17, so the step runs until one of these holds.
            if (_hasTapCone) { return; }

            var box = _sys.IceCreamEditor.View.ChocoBar;
            foreach (var item in box.Models) {
                if (item.Type == EIceCreamMainType.Sweet && item.name == "candy" && item.CanTap) {
                    _hasTapCone = true;
                    
                    // Clears the done flag so ReceivedMainItem shows its hints for the customer
                    // chosen here.
                    _isDone = false;
                    var cust = _sys.Customers.OldestSpendTimeOne (a=>a.Request.Main == EIceCreamMainType.Sweet);

                    // Subscribed on every pass that finds a tappable candy model, so the same
                    // customer can get the handler more than once.
                    cust.OnReceivedItem += ReceivedMainItem;
                    _tutorController.TapWithText (cust.View.transform.position, TID.ID_ICTUT_CUSTOMER_REQUEST);
                    return;
                }
            }

            _hasTapCone = _sys.IceCreamEditor.Has (EIceCreamMainType.Sweet, new Range (12,17));
        }

        private void TapIceCream () {
            if (_hasTapIceCream) { return; }

            var c = _sys.IceCreamEditor;
            var box = c.View.SweetBox;
            foreach (var item in box.Models) {
                if (item.State == SolmerenCookIceBoxModelState.Hided && c.ContainAvailableExtraChoco (item.ColorInfo[0])) {
                    // Setting _isDone here makes later ReceivedMainItem calls return at once.
                    _hasTapIceCream = _isDone = true;

                    _tutorController.HideAll ();
                    _tutorController.TapWithText (c.View.TapCompleteView.transform.position, TID.ID_ICTUT_CANDY_TAP_COMPLETE_MORE);

                    SolmerenCookGameController.Instance.AudioController.PlaySfxItem (ESolmerenSfx.Pop);
                    c.IncreaseSize ();
                    foreach (var a in c.Result.Values) {
                        var uv = a.Target;
                        if (uv == null) { continue; }

                        SolmerenCookGameController.Instance.AudioController.PlaySfxItem (ESolmerenSfx.Pop);
                        uv.IncreaseSize ();
                    }

                    return;
                }
            }

            // Without a hidden box to act on, this step counts as done once the sweet result
            // already holds ice.
            _hasTapIceCream = _sys.IceCreamEditor.Result.TryGetValue (EIceCreamMainType.Sweet, out var uv1) && uv1.HasIce;
        }

        private void ReceivedMainItem (SolmerenCookIceCreamCustomer cust) {
            if (_isDone) { return; }
            foreach (var item in cust.View.IceCream.Items) {
                if (cust.Request.Main != item.Type) { continue; }
                // Only items still in the tray get the request hint.
                if (item.Info.State != SolmerenCookItemState.InTray) { continue; }

                _tutorController.TapWithText (cust.View.IceCream.UITransform.position, TID.ID_ICTUT_CUSTOMER_REQUEST);
                item.OnDestroyed (_ => {
                    // No follow-up hint once every customer is gone.
                    if (_sys.Customers.IsEmpty) { return; }
                    _tutorController.TapWithText (_sys.IceCreamEditor.View.SweetBox.Models.Find (x => x.Type == EIceCreamMainType.Sweet && x.Info.IsChoco).Info.Target, TID.ID_ICTUT_CANDY_DONE);
                });

                return;
            }
        }

    }

}
