/*
 * Holds the tutorial hints read the game controller from; Init must set it before Handle, which
 * runs every frame.
 */
using UnityEngine;

namespace Solmeren.Cook.IceCream {
    public abstract class ACICGameTutorHandlerBase {

        public ACICGameController GameController => _tutorController.GameController;

        protected ACICGameTutorial _tutorController;

        public virtual void Init (ACICGameTutorial tutorController) {
            _tutorController = tutorController;
        }

        public abstract void Handle ();
    }

}
