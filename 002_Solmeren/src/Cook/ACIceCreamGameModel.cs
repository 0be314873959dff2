/*
 * Holds the ice cream game's tuning data and looks up upgrade prices by id. Each kitchenware and
 * ingredient entry has an upgradePrice array whose length is its number of steps, and the methods
 * index that array by the current level. Every lookup expects the id to be in its list, because
 * the Find result is used directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Solmeren.Cook {
    [Serializable]
    public class ACKitchenwareUpgradeStepModel {
        /// <summary>
        /// Shows duration as minutes and seconds, so 75 gives "1:15".
        /// </summary>
        public string DurationStr => TimeSpan.FromSeconds(duration).ToString(@"m\:ss");

        public int duration;
        public int slot;
        public int cost;
    }

    [Serializable]
    public class ACIceCreamGameModel {
        public int lvlForMilkshake;
        public int lvlForCupcake;
        public List<ACIceCreamItemLevelModel> lvlIceCreams;
        public List<ACIceCreamItemLevelModel> lvlToppings;
        public List<ACKitchenwareUpgradeModel> kitchenwareUpgrades;
        public List<ACIngredUpgradeModel> ingredUpgrades;

        public ACKitchenwareUpgradeStepModel GetKitchenwareStep(string id, int lvl) {
            var prices = kitchenwareUpgrades.Find(x => x.id == id).upgradePrice;
            // Only cost is filled in, and a lvl past the last price gives null.
            return lvl < prices.Length ? new ACKitchenwareUpgradeStepModel { cost = prices[lvl] } : null;
        }

        /// <summary>
        /// The next upgrade step of an ingredient, or null once it is capped.
        /// </summary>
        public ACIngredStepUpgradeModel GetIngredStep(ACIceCreamItemProgressModel curProgress) {
            if (curProgress.HasMaxed(MaxIngredSteps(curProgress.id))) return null;
            var prices = ingredUpgrades.Find(x => x.id == curProgress.id).upgradePrice;
            // The step price is prices[Level], and allPriceCoin sums the positive prices up to it.
            // With prices {0, 50, 120}, level 1 gives 50 and 50, and level 2 gives 120 and 170.
            return new ACIngredStepUpgradeModel { priceCoin = prices[curProgress.Level], allPriceCoin = prices.Take(curProgress.Level + 1).Where(p => p > 0).Sum() };
        }

        public int GetIngredCost(string id, ACIceCreamItemProgressModel curProgress) {
            // There is no cap check here, so the level must be below the array length.
            return ingredUpgrades.Find(x => x.id == id).upgradePrice[curProgress.Level];
        }

        public int GetIngredsCost(List<string> ids, ACIceCreamProgressModel progress) {
            return ids.ConvertAll(id => GetIngredCost(id, progress.GetIngredProgress(id))).Sum();
        }

        public int MaxIngredSteps(string id) {
            return ingredUpgrades.Find(x => x.id == id).upgradePrice.Length;
        }

        public int MaxKitchenwareSteps(string id) {
            return kitchenwareUpgrades.Find(x => x.id == id).upgradePrice.Length;
        }
    }
}
