using System;
using System.Collections.Generic;
using AudioNotesData;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Lists the player's unlocked ingredients as tappable items and drives the details panel for
    /// the selected one.
    /// </summary>
    public class ATWMenuPopInfoIngreds : ATWMenuPopInfoContentBase, IMenuPopInfoController
    {
        public ATWMenuPopInfoItem prefabItem;
        public RectTransform parentItem;
        public ATWMenuIngredDetails details;
        private List<ATWMenuPopInfoItem> _items = new List<ATWMenuPopInfoItem>();

        #region METHODS

        /// <summary>
        /// Every item whose Id matches is levelled up and charged for, so the cost is spent once
        /// per match; no affordability check is made here.
        /// </summary>
        public void Upgrade(string id, int cost)
        {
            foreach (var item in _items)
            {
                if (item.Id != id) continue;
                item.Model.Lvl++;
                ACPlayerPlaceableData.ExpenseCurrency(ECurrency.SOFT, cost);

                // XP is only added when the save holds an Xp value, but the notification below is
                // raised either way.
                if (ACSaveController.s_LevelFiles.LevelData.Xp != null)
                    ACSaveController.s_LevelFiles.LevelData.Xp.Value +=
                        Convert.ToInt32(ACGameplayController.IngredientUpgradeXPIncrement);

                ACNotificationsController.LevelXpChange((uint)ACGameplayController.IngredientUpgradeXPIncrement);
                GameAnalyticsInit.UpgradeUnlock("Upgrade", item.Id, item.Model.Lvl);

                // Re-running Init refreshes the title, icon and progress dots for the new level
                // and creates a fresh pulser.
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
            // Children are destroyed back to front because destroying while counting forward would
            // skip indices as the hierarchy shifts.
            for (var i = parentItem.childCount - 1; i >= 0; i--)
                Destroy(parentItem.GetChild(i).gameObject);

            var models = ACPlayerPlaceableData.GetIceCreamIngredsProgress();
            var spawnModels = new List<ACIceCreamItemProgressModel>();

            foreach (var m in models)
            {
                // Level 0 means not yet unlocked, so those ingredients are not listed.
                if (m.Lvl < 1) continue;
                spawnModels.Add(m);
            }

            for (var i = 0; i < spawnModels.Count; i++)
            {
                var newItem = Instantiate(prefabItem);
                newItem.transform.SetParent(parentItem, false);
                newItem.Init(this, spawnModels[i], 100);
                _items.Add(newItem);
                // The first spawned item is selected so the details panel always shows something
                // when the list is non-empty.
                if (i == 0) Select(newItem);
            }
        }

        #endregion

        #region PRIVATE_METHODS

        private void Select(ATWMenuPopInfoItem it)
        {
            foreach (var item1 in _items)
                item1.IsSelected = item1 == it;
            details.Set(it.Id);
        }

        #endregion
    }
}
