using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook {
    /// <summary>
    /// Inspector-authored data: the game model and its list of level definitions.
    /// </summary>
    [CreateAssetMenu(menuName = "SOLMEREN Games/Cooking/IceCream/Config", fileName = "IceCreamConfig")]
    public class SolmerenCookIceCreamGameConfig : ScriptableObject
    {
        public ACIceCreamGameModel gameConfig;
        public List<ACIceCreamLevelModel> levels;
        /// <summary>
        /// Returns null when no upgrade entry matches the id.
        /// </summary>
        public ACKitchenwareUpgradeModel GetKitchenwareUpgradeModel(string id)
        {
            return gameConfig.kitchenUpgrade.Find(x=>x.id == id);
        }

        public ACIngredUpgradeModel GetIngredUpgradeModel(string id)
        {
            return gameConfig.ingredUpgrade.Find(x=>x.id == id);
        }
    }
}
