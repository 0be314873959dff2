/*
 * Builds the ingredient list of the info popup from the player's progress and keeps one row
 * selected, whose model and matching upgrade config feed the details panel. Init must run first:
 * it wires the details panel, destroys old rows, spawns one row per ingredient at level 1 or more,
 * and selects the first. Taps come back through OnTapItem. Upgrade asks the game system to charge
 * for a level, logs it, and re-initialises the row so its dots show the new level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoIngreds : ATWMenuPopInfoContentBase, IMenuPopInfoController
    {
        public ATWMenuPopInfoItem prefabItem;
        public RectTransform parentItem;
        public ATWMenuIngredDetails details;
        private List<ATWMenuPopInfoItem> _items = new List<ATWMenuPopInfoItem>();

        #region METHODS

        /// <summary>
        /// Every item whose Id matches is levelled up and charged for through the system, which
        /// refuses when coins are short or the item is capped.
        /// </summary>
        public void Upgrade(string id, int cost)
        {
            foreach (var item in _items)
            {
                if (item.Id != id) continue;
                if (!MenuController.Sys.UpgradeIngredient(id, cost)) return;
                GameAnalyticsInit.UpgradeUnlock("Upgrade", item.Id, item.Model.Level);

                // Re-running Init on the same model redraws the row's title, icon and level dots;
                // the details panel is not refreshed here.
                item.Init(this, item.Model, 100);
            }
        }

        #endregion

        #region IMenuPopInfoController

        public void OnTapItem(ATWMenuPopInfoItem item)
        {
            Select(item);
        }

        #endregion

        #region OVERRIDE

        public override void Init(ATWMenuPopInfo controller)
        {
            base.Init(controller);
            details.Init(this);
            // Children are destroyed from the last index down so the remaining indices stay valid
            // during the loop.
            for (var i = parentItem.childCount - 1; i >= 0; i--)
                Destroy(parentItem.GetChild(i).gameObject);
            _items.Clear();

            var models = MenuController.Sys.ProgressModel.ingredients;
            var spawnModels = new List<ACIceCreamItemProgressModel>();

            foreach (var m in models)
            {
                // Level 0 ingredients are left out, so a player with none unlocked gets an empty
                // list and nothing selected.
                if (m.Level < 1) continue;
                spawnModels.Add(m);
            }

            for (var i = 0; i < spawnModels.Count; i++)
            {
                var newItem = Instantiate(prefabItem);
                newItem.transform.SetParent(parentItem, false);
                newItem.Init(this, spawnModels[i], 100);
                _items.Add(newItem);
                if (i == 0) Select(newItem);
            }
        }

        #endregion

        #region PRIVATE_METHODS

        private void Select(ATWMenuPopInfoItem it)
        {
            foreach (var item in _items)
                item.IsSelected = item == it;
            // List.Find returns null when no upgrade entry has this id, and that null is what the
            // details panel receives.
            details.Set(it.Model, MenuController.Sys.GameConfig.ingredUpgrades.Find(x => x.id == it.Id));
        }

        #endregion
    }
}
