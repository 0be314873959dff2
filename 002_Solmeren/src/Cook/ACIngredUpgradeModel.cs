using System;
using UnityEngine;
using Solmeren.Cook.IceCream;

namespace Solmeren.Cook {
    /// <summary>
    /// Upgrade table of one item: upgradePrice[n] is the price of going from level n to n + 1, so
    /// its length is the item's cap.
    /// </summary>
    [Serializable]
    public class ACIngredUpgradeModel : IACICMenuPopInfoIngred {
        public string id;
        public string name;
        public int[] upgradePrice;
        public int startPoints;

        public Sprite GetStepSprite(int step) {
            return ACICConstants.ItemSprite(id);
        }

        public string GetUpgradeName(ACIngredUpgradeModel model) {
            return model.name;
        }
    }

    /// <summary>
    /// Kitchenware upgrades use the same table as ingredients.
    /// </summary>
    [Serializable]
    public class ACKitchenwareUpgradeModel : ACIngredUpgradeModel {
    }

    /// <summary>
    /// The next step of an ingredient upgrade: its price and the total paid once it is bought.
    /// </summary>
    public class ACIngredStepUpgradeModel {
        public int priceCoin;
        public int allPriceCoin;
    }
}
