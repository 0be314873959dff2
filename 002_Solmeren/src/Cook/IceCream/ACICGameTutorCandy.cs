using System;

using UnityEngine;

namespace Solmeren.Cook.IceCream {
    public class ACICGameTutorCandy : ACICGameTutorHandlerBase {

        private ACICSystem _sys;

        private bool _isDone = false;

        /// <summary>
        /// Once candies are in the jar and a customer waits, points at the jar one time; the hint
        /// goes when a candy is used.
        /// </summary>
        public override void Handle () {
            if (_isDone) { return; }
            if (_sys.Candies <= 0) { return; }

            foreach (var item in GameController.CurActiveCustomers) {
                _isDone = true;
                _tutorController.TapWithText (GameController.candyJar.transform.position, TID.ID_ICTUT_CANDY_TOPCUSTOMER);
                return;
            }
        }

        public override void Init (ACICGameTutorial tutorController) {
            base.Init (tutorController);
            _sys = Evdenex.Core.WEngine.Ins.GetManager<ACICSystem> ();
            GameController.OnUseCandy += () => _tutorController.HideAll ();
        }
    }

}
