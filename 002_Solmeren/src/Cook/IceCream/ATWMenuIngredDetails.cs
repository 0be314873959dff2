using DG.Tweening;
using ValroRen.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Assets;
using Evdenex.Core;
using Evdenex.Tasks;
using Evdenex.TwoDee;
using Evdenex.UI;

namespace Solmeren.Cook.IceCream
{
	/// <summary>
	/// Detail row for one ingredient upgrade; Init must run before Set or Upgrade, because both use
	/// _controller.
	/// </summary>
	public class ATWMenuIngredDetails : MonoBehaviour
	{
        public string Id
        {
            get;
            private set;
        }
        public TMP_Text txtTitle;
        public ACIngredStepUpgradeModel NextStepModel
        {
            get;
            private set;
        }
        public ATWMenuHudProgress hudPrice;
        public TMP_Text txtCoins;
        public GameObject coinsGroup;
        public GameObject btnUpgrade;
        public TMP_Text txtMaxedOut;
        public Image imgIcon;
        public ACICHudUpgradeDots dots;
        ATWMenuPopInfoIngreds _controller;
        ACIngredUpgradeModel _upgradeModel;
        /// <summary>
        /// The price is checked against the stored coin balance before anything is spent; if funds
        /// are short, a popup is shown and nothing changes.
        /// </summary>
        public void Upgrade()
        {
            _controller.SfxPlayTap();
            ACIngredStepUpgradeModel boughtStep = NextStepModel;
            int cost = boughtStep.priceCoin;
            int balance = PrefsController.IceCreamCoins;
            if (balance < cost)
            {
                ACICSystem.Ins.layerPopInfo.ShowNotCoins();
                return;
            }
            PrefsController.IceCreamCoins -= cost;
            // The stored step is upgradeStep + 1; the display is then rebuilt from the progress
            // item with the same ingredient id in the refreshed data.
            ACICSystem.Ins.PostUpgradeStep(_upgradeModel.ingredId, _upgradeModel.upgradeBracket, _upgradeModel.upgradeStep + 1);
            UpdateModel(ACICSystem.Ins.dataCtrl.model.pgsItems.Find(pgsVal => pgsVal.ingredId == _upgradeModel.ingredId));
            SolmerenCookAnalytics.Instance.SendUpgradeIngr(_upgradeModel.ingredId, boughtStep.allPriceCoin);
        }
        public void UpdateModel(ACIceCreamItemProgressModel model)
        {
            Set(model, _upgradeModel);
        }
        /// <summary>
        /// NextStepModel is null when there is no step after curStep, which is the maxed-out state:
        /// the price and upgrade button are hidden and the bar is set to full.
        /// </summary>
        public void Set(ACIceCreamItemProgressModel model, ACIngredUpgradeModel upgradeModel)
        {
            _upgradeModel = upgradeModel;
            Id = model.ingredId;
            IACICMenuPopInfoIngred pgsItem = _controller.Sys.CurFaceConfig.electionData.GetIngred(upgradeModel.ingredId);
            imgIcon.sprite = pgsItem.GetStepSprite(upgradeModel.upgradeStep);
            NextStepModel = _controller.Sys.CurFaceConfig.electionData.GetIngredStep(model.ingredId, (ACIngredType)model.bracket, model.curStep + 1);
            bool upgradeable = NextStepModel != null;
            int cur =  model.curStep;
            txtTitle.text = pgsItem.GetUpgradeName(upgradeModel);
            coinsGroup.SetActive(upgradeable);
            btnUpgrade.SetActive(upgradeable);
            txtMaxedOut.gameObject.SetActive(!upgradeable);
            if (!upgradeable)
            {
                hudPrice.Max(Id);
            }
            else
            {
                // Labels count against bracket + 1, e.g. curStep 2 and bracket 4 show "2/5" →
                // "3/5", while the fill uses bracket alone: 2 / 4 = 0.5.
                hudPrice.Set(model.curStep + "/" + (model.bracket + 1), (model.curStep + 1) + "/" + (model.bracket + 1));
                hudPrice.Fill((float)cur / (float)model.bracket);
            }
            dots.Set(model);
            int balance = PrefsController.IceCreamCoins;
            if (NextStepModel != null)
            {
                txtCoins.text = "" + NextStepModel.priceCoin;
                bool canBuy = balance >= NextStepModel.priceCoin;
                if (!canBuy)
                {
                    // When the coins are short, a pooled effect grows from 10x to 35x over half a
                    // second on the coin group, then goes back to the pool.
                    WPrefabPool.Ins.Get("CoinNotEnough", (item) =>
                    {
                        item.transform.parent = coinsGroup.transform;
                        item.localScale = Vector3.one * 10;
                        item.localPosition = new Vector3(0, 0, 0);
                        item.DOScale(35, 0.5f)
                            .OnComplete(() =>
                            {
                                WPrefabPool.Ins.Return("CoinNotEnough", item);
                            });
                    });
                }
            }
        }
        public void Init(ATWMenuPopInfoIngreds controller)
        {
            _controller = controller;
        }
    }
}
