using System;
using UnityEngine;

using Evdenex.Generic;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorLevel1 : ACICGameTutorHandlerBase {
        private bool _hasTapCone = false,
                _hasTapIceCream = false,
                _hasComplete = false;

        public override void Handle () {
            var c = _tutorController.GameController.ICSystem;

            // 2. flavors by tapping each ice box
            TapChocoBox ();

            // 3. drag ice into cone
            TapIceCream ();

            // 4. done
            _tutorController.TapWithText (_tutorController.GameController.ICSystem.IceCreamEditor.View.TapCompleteView.transform.position, TID.ID_ICTUT_ICECREAM_2ND_DONE);
            if (c.Customers.IsLimitReached ()) {
                _tutorController.TapWithText (c.IceCreamEditor.View.TapCompleteView.transform.position, TID.ID_ICTUT_ICECREAM_2ND_DONE_MORE);
            }
        }

        private void TapChocoBox () {
            if (_hasTapCone) { return; }
            var box = _tutorController.GameController.ICSystem.IceCreamEditor.View.ChocoBar;
            foreach (var item in box.Models) {
                // Only tappable Sweet, Spicy or Salty models count here.
                if ((item.Type != EIceCreamMainType.Sweet && item.Type != EIceCreamMainType.Spicy && item.Type != EIceCreamMainType.Salty) || !item.CanTap) { continue; }
                _hasTapCone = true;
            }

            // This overwrites the loop result, so only whether the editor holds an item in range 1
            // to 11 decides the flag.
            _hasTapCone = _tutorController.GameController.ICSystem.IceCreamEditor.Has (new Range (1, 11));
        }

        private void TapIceCream () {
            // Unlike the candy handler, there is no early return here, so this runs on every
            // Handle call.
            var c = _tutorController.GameController.ICSystem.IceCreamEditor;
            var box = c.View.SweetBox;
            foreach (var item in box.Models) {
                if (item.State != SolmerenCookIceBoxModelState.Hided || !c.ContainAvailableExtraChoco (item.ColorInfo[0])) { continue; }

                // The loop does not return, so every hidden box with available extra choco repeats
                // the sounds and size increases below.
                _hasTapIceCream = true;
                _tutorController.HideAll ();
                SolmerenCookGameController.Instance.AudioController.PlaySfxItem (ESolmerenSfx.Pop);
                c.IncreaseSize ();

                _tutorController.TapWithText (c.View.TapCompleteView.transform.position, TID.ID_ICTUT_ICECREAM_2ND_DONE);

                foreach (var a in c.Result.Values) {
                    var uv = a.Target;
                    if (uv == null) { continue; }

                    SolmerenCookGameController.Instance.AudioController.PlaySfxItem (ESolmerenSfx.Pop);
                    uv.IncreaseSize ();
                }
            }

            // The final flag depends only on whether the result holds the sweet id, not on the
            // loop.
            _hasTapIceCream = c.Result.TryGetValue (SolmerenCookUtility.SweetId, out var _);
        }
    }
}
