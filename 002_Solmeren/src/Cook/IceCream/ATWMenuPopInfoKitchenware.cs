/*
 * Builds the kitchenware list of the info popup with one row per kitchenware progress model,
 * without filtering by level, and mirrors the selected row's id into the details panel. Init
 * clears old rows, spawns the new ones and selects the first. Taps then reselect through
 * OnTapItem. Upgrade charges through the game system, logs the new level, and refreshes both the
 * row and the details.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Solmeren.Cook.IceCream
{
    public class ATWMenuPopInfoKitchenware : ATWMenuPopInfoContentBase, IMenuPopInfoController
    {
        public ATWMenuPopInfoItem prefabItem;
        public RectTransform parentItem;
        public ACICMenuKitchenwareDetails details;
        private List<ATWMenuPopInfoItem> _items = new List<ATWMenuPopInfoItem>();

        #region PROPERTIES

       /// <summary>
       /// Gives the first row whose highlight is active, or null when none is.
       /// </summary>
       public ATWMenuPopInfoItem CurSelectedItem => _items.Find(x => x.IsSelected);
        #endregion
        
        #region METHODS

        /// <summary>
        /// Returns after the first match, so the cost is spent at most once; false means the id is
        /// not in the list, or the system refused (coins short, item capped), and nothing was charged.
        /// </summary>
        public bool Upgrade(string id, int cost)
        {
            foreach (var item in _items)
            {
                if (item.Id != id) continue;
                if (!MenuController.Sys.UpgradeKitchenware(id, cost)) return false;
                GameAnalyticsInit.UpgradeUnlock("Upgrade", item.Id, item.Model.Level);

                item.Init(this, item.Model, 100);
                // The details panel is re-initialised with the upgraded id, even if a different
                // row is currently selected.
                details.Init(id);
                return true;
            }

            return false;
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
            for (var i = parentItem.childCount - 1; i >= 0; i--)
                Destroy(parentItem.GetChild(i).gameObject);
            _items.Clear();

            var models = MenuController.Sys.ProgressModel.kitchenware;
            // The List constructor copies the progress list, so the spawn loop works on its own
            // snapshot.
            var spawnModels = new List<ACIceCreamItemProgressModel>(models);

            for (var i = 0; i < spawnModels.Count; i++)
            {
                var newItem = Instantiate(prefabItem);
                newItem.transform.SetParent(parentItem, false);
                newItem.Init(this, spawnModels[i], 100);
                _items.Add(newItem);
                // Only the first spawned row is selected; with an empty list nothing is selected
                // and the panel keeps its previous contents.
                if (i == 0) Select(newItem);
            }
        }

        #endregion

        #region PRIVATE_METHODS

        private void Select(ATWMenuPopInfoItem it)
        {
            foreach (var item in _items)
                item.IsSelected = item == it;
            details.Init(it.Id);
        }

        #endregion
    }
}
