/*
 * Tracks one item's unlock level, points and new flag; callers pass HasMaxed and Upgrade the step
 * cap from the game model.
 */
using System;

namespace Solmeren.Cook {
    [Serializable]
    public class ACIceCreamItemProgressModel {
        public string id;
        /// <summary>
        /// 0 while locked, 1 once unlocked, then one more per upgrade.
        /// </summary>
        public int level;
        public int points;
        public bool isNew = true;

        public int Level {
            get { return level; }
        }

        public string Title {
            get { return $"{id} Lv.{level}"; }
        }

        public bool HasMaxed(int maxLvl) {
            return level >= maxLvl;
        }

        /// <summary>
        /// Once level reaches maxLvl, it returns false and leaves level unchanged.
        /// </summary>
        public bool Upgrade(int maxLvl) {
            if (HasMaxed(maxLvl)) return false;
            level++;
            return true;
        }

        public void UnNew() {
            isNew = false;
        }
    }
}
