/*
 * Unity asset that holds the ice cream game's shared model, its level list, candy limits and a
 * perfect-cap flag. The upgrade lookups search gameConfig's lists by id and return null when no
 * entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook {
    /// <summary>
    /// How many candies a level can use.
    /// </summary>
    [System.Serializable]
    public class SolmerenCookCandyConfig
    {
        public int maxUses;
    }

    /// <summary>
    /// Adds this asset to Unity's Create menu, with IceCreamConfig as the default file name.
    /// </summary>
    [CreateAssetMenu(menuName = "SOLMEREN Games/Cooking/IceCream/Config", fileName = "IceCreamConfig")]
    public class SolmerenCookIceCreamGameConfig : ScriptableObject
    {
        public ACIceCreamGameModel gameConfig;
        public List<ACIceCreamLevelModel> levels;
        public SolmerenCookCandyConfig candyConfig;
        public bool IsPerfectCapActivated;

        public int totalLevelsInGame => levels.Count;
        public ACKitchenwareUpgradeModel GetKitchenwareUpgradeModel(string id)
        {
            return gameConfig.kitchenwareUpgrades.Find(x=>x.id == id);
        }

        public ACIngredUpgradeModel GetIngredUpgradeModel(string id)
        {
            return gameConfig.ingredUpgrades.Find(x=>x.id == id);
        }
    }
}
