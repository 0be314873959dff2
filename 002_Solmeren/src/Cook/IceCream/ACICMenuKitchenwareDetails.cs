using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Solmeren.Cook.IceCream
{
    /// <summary>
    /// Details of the selected kitchenware: icon, name, level dots and the next upgrade's price.
    /// </summary>
    public class ACICMenuKitchenwareDetails : MonoBehaviour
    {
        public ATWMenuPopInfoKitchenware content;
        public TMP_Text txtTitle;
        public Image imgIcon;
        public ACICHudUpgradeDots dots;
        public TMP_Text txtCoins;
        public GameObject btnUpgrade;
        public TMP_Text txtMaxedOut;
        string _id;
        int _cost;

        public void Init(string id)
        {
            _id = id;
            var sys = content.MenuController.Sys;
            var model = sys.ProgressModel.GetKitchenwareProgress(id);
            var upgrade = sys.GameConfig.kitchenwareUpgrades.Find(x => x.id == id);
            txtTitle.SetText(upgrade.GetUpgradeName(upgrade));
            imgIcon.sprite = upgrade.GetStepSprite(model.Level);
            dots.Set(model);
            bool maxed = model.HasMaxed(sys.GameConfig.MaxKitchenwareSteps(id));
            // Locked kitchenware (level 0) is unlocked by levels, not bought.
            bool upgradeable = model.Level > 0 && !maxed;
            btnUpgrade.SetActive(upgradeable);
            txtCoins.gameObject.SetActive(upgradeable);
            txtMaxedOut.gameObject.SetActive(maxed);
            if (upgradeable)
            {
                _cost = sys.GameConfig.GetKitchenwareStep(id, model.Level).cost;
                txtCoins.SetText(_cost.ToString());
            }
        }

        /// <summary>
        /// With too few coins the system answers (the store) and nothing is bought.
        /// </summary>
        public void Upgrade()
        {
            content.PlayTapSfx();
            if (content.MenuController.Sys.Coins < _cost) content.MenuController.Sys.ConsumeCoins(_cost, true);
            else content.Upgrade(_id, _cost);
        }
    }
}
