/*
 * Pairs one level's static definition (Origin) with its saved progress (Progress) at a zero-based
 * position Idx, so callers can read its display number and unlock state from one object.
 */
namespace Solmeren.Cook {

    public class ACIceCreamLevelBundleModel {
        int _idx;
        ACIceCreamLevelModel _origin;
        ACIceCreamProgressLevelModel _progress;

        /// <summary>
        /// The unlock is saved in the level's progress; LevelNumber is shown from 1.
        /// </summary>
        public bool IsUnlocked => Progress.unlocked;
        /// <summary>
        /// Example: Idx 0 gives LevelNumber 1.
        /// </summary>
        public int LevelNumber => Idx + 1;
        public int Idx {
            get { return _idx; }
            set { _idx = value; }
        }
        public ACIceCreamLevelModel Origin {
            get { return _origin; }
            set { _origin = value; }
        }
        /// <summary>
        /// Progress must be set before IsUnlocked is read, because that getter dereferences it.
        /// </summary>
        public ACIceCreamProgressLevelModel Progress {
            get { return _progress; }
            set { _progress = value; }
        }
    }
}
