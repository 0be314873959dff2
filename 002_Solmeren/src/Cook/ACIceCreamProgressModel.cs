/*
 * Serializable save data for kitchenware and ingredient levels plus a candy count. Each item
 * record is created the first time it is looked up through GetOrCreateNew, so reading a level can
 * add to the save. An upgrade checks the level cap, reads the price for the current level from the
 * config list, asks the caller's spend callback to pay, and only then raises the level and resets
 * the item's points to the config's startPoints.
 */
using System;
using System.Collections.Generic;

namespace Solmeren.Cook {

    [Serializable]
    public class ACIceCreamProgressModel {
        public List<ACIceCreamItemProgressModel> kitchenware;
        public List<ACIceCreamItemProgressModel> ingredients;

        public int candyCount;

        /// <summary>
        /// Adds a new record to ingredients when the id has none yet.
        /// </summary>
        public int GetIngredLevel(string id)
        {
            return GetOrCreateNew(ingredients, id).level;
        }
        public string ConcatIngredWithLevel(string id)
        {
            // Example: id "x" at level 2 gives "x", then concatSymbol, then "2".
            return id + IceCream.ACICGameController.concatSymbol + GetIngredLevel(id);
        }

        public int GetKitchenwareLevel(string id)
        {
            return GetOrCreateNew(kitchenware, id).level;
        }

        public bool UpgradeKitchenware(string id, int maxLvl, List<ACKitchenwareUpgradeModel> upgrades, Func<int, bool> spend)
        {
            var model = GetOrCreateNew(kitchenware, id);

            // At the cap the call returns false before any config lookup or payment.
            if(maxLvl == model.level)
            {
                return false;
            }

            // Find returns null for an id missing from the config, and the price lookup then
            // throws.
            var km = upgrades.Find(x => x.id == id);
            // upgradePrice is indexed by the current level: an item at level 2 pays
            // upgradePrice[2] to reach level 3.
            int price = km.upgradePrice[model.level];
            
            // A price of exactly -1 ends the call with false; a non-negative price goes to spend
            // unchanged, because the && stops before price-- runs.
            if(price < 0 && price--== -1)
            {
                return false;
            }
            // The level is raised only after spend succeeds, so a failed payment leaves progress
            // unchanged.
            if(!spend(price))
			{
                return false;
            }
            model.level++;

            // After each level-up the item's points are reset to the config's startPoints.
            ApplyKitchenwareUpgrade(km, model.level);

            return true;
        }

        public bool UpgradeIngredient(string id, int maxLvl, List<ACIngredUpgradeModel> upgrades, Func<int, bool> spend)
        {
            var model = GetOrCreateNew(ingredients, id);

            if(maxLvl == model.level)
            {
                return false;
            }

            var im = upgrades.Find(x => x.id == id);
            int price = im.upgradePrice[model.level];

            if(price < 0 && price--== -1)
            {
                return false;
            }
            if(!spend(price))
			{
                return false;
            }
            model.level++;

            ApplyIngredUpgrade(im, model.level);

            return true;
        }

        /// <summary>
        /// Unlike the level getters, this returns null when no record exists and adds nothing.
        /// </summary>
        public ACIceCreamItemProgressModel GetIngredProgress(string id)
        {
            return ingredients.Find(x=>x.id == id);
        }

        public ACIceCreamItemProgressModel GetKitchenwareProgress(string id)
        {
            return kitchenware.Find(x=>x.id == id);
        }

        /// <summary>
        /// Returns the first record with the id, or appends a new one with only id set; the list
        /// must not be null.
        /// </summary>
        ACIceCreamItemProgressModel
        GetOrCreateNew(List<ACIceCreamItemProgressModel> list, string id)
        {
            var p = list.Find(x=>x.id == id);

            if(p == null)
            {
                p = new ACIceCreamItemProgressModel { id = id };
                list.Add(p);
            }
            return p;
        }
        void ApplyKitchenwareUpgrade(ACKitchenwareUpgradeModel ku, int level)
        {
            var p = GetOrCreateNew(kitchenware, ku.id);
            
            p.points = ku.startPoints;
        }
        void ApplyIngredUpgrade(ACIngredUpgradeModel iu, int level)
        {
            var p = GetOrCreateNew(ingredients, iu.id);
            
            p.points = iu.startPoints;
        }
    }
}
