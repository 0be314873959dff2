using System;
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook {
    /// <summary>
    /// One upgrade step: how long it takes, the slot it unlocks and what it costs.
    /// </summary>
    [Serializable]
    public class ACKitchenwareUpgradeStepModel {
        public string DurationStr => null;

        public int duration;
        public int slot;
        public int cost;
    }

    /// <summary>
    /// Serialized shop config: the level at which milkshakes and cupcakes unlock, item level
    /// tables, and upgrade definitions.
    /// </summary>
    [Serializable]
    public class ACIceCreamGameModel {
        public int lvlForMilkshake;
        public int lvlForCupcake;
        public List<ACIceCreamItemLevelModel> lvlIceCreams;
        public List<ACIceCreamItemLevelModel> lvlToppings;
        public List<ACKitchenwareUpgradeModel> kitchenwareUpgrades;
        public List<ACIngredUpgradeModel> ingredUpgrades;

        /// <summary>
        /// Looks up a kitchenware upgrade step by item id and level.
        /// </summary>
        public ACKitchenwareUpgradeStepModel GetKitchenwareStep(string id, int lvl) {
            return null;
        }

        public int GetIngredCost(string id, ACIceCreamItemProgressModel curProgress) {
            return 0;
        }

        /// <summary>
        /// Total cost of upgrading each listed ingredient at its current progress.
        /// </summary>
        public int GetIngredsCost(List<string> ids, ACIceCreamProgressModel progress) {
            return 0;
        }

        public int MaxIngredSteps(string id) {
            return 0;
        }

        public int MaxKitchenwareSteps(string id) {
            return 0;
        }
    }
}
