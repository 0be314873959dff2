using System;

namespace Solmeren.Cook {
    /// <summary>
    /// Saved upgrade progress for one item, keyed by id.
    /// </summary>
    [Serializable]
    public class ACIceCreamItemProgressModel {
        public string id;
        public ACIceCreamItemProgressLevelModel lvl;

        public int Level {
            get { return 0; }
        }

        public string Title {
            get { return null; }
        }

        public bool HasMaxed(int maxLvl) {
            return false;
        }

        /// <summary>
        /// Moves up one level unless maxLvl has been reached; returns whether it did.
        /// </summary>
        public bool Upgrade(int maxLvl) {
            return false;
        }

        public void UnNew() {
        }
    }
}
