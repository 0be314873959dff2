using System;

namespace Solmeren.Cook {
    /// <summary>
    /// Saved progress of one level.
    /// </summary>
    [Serializable]
    public class ACIceCreamProgressLevelModel {
        public bool unlocked;
        public bool completed;
        public int bestCoins;
    }
}
