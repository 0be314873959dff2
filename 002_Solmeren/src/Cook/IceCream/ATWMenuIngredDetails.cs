/*
 * Shows one ingredient's upgrade card. The card holds an icon for the current level, a title, a
 * level progress bar, upgrade dots, and either the next step's coin price with an upgrade button
 * or a maxed-out state when no step follows. Init must run first, because Set reads the shared
 * system through the owning ATWMenuPopInfoIngreds list. Upgrade checks the balance, has that list
 * make the purchase, and then rebuilds the card.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Evdenex;
using Evdenex.Core;
using Evdenex.Tasks;
using Evdenex.TwoDee;
using Evdenex.UI;

namespace Solmeren.Cook.IceCream
{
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
        public void Upgrade()
        {
            _controller.PlayTapSfx();
            // The step is captured before the purchase because rebuilding the card replaces
            // NextStepModel. Analytics reports the bought step's allPriceCoin.
            ACIngredStepUpgradeModel boughtStep = NextStepModel;
            int cost = boughtStep.priceCoin;
            int balance = _controller.MenuController.Sys.Coins;
            // When coins fall short, ConsumeCoins is still called with the price and true. The
            // method then returns without upgrading or refreshing the card.
            if (balance < cost)
            {
                _controller.MenuController.Sys.ConsumeCoins(cost, true);
                return;
            }
            // The list pays and raises the step; the display is then rebuilt from the progress
            // item with the same ingredient id in the refreshed data.
            _controller.Upgrade(Id, cost);
            UpdateModel(_controller.MenuController.Sys.ProgressModel.GetIngredProgress(Id));
            SolmerenCookAnalytics.Instance.SendUpgradeIngr(_upgradeModel.id, boughtStep.allPriceCoin);
        }
        public void UpdateModel(ACIceCreamItemProgressModel model)
        {
            // Reuses the upgrade model stored by the last Set. Before any Set, this passes null.
            Set(model, _upgradeModel);
        }
        /// <summary>
        /// NextStepModel is null when there is no step after the level, which is the maxed-out state:
        /// the price and upgrade button are hidden and the bar is set to full.
        /// </summary>
        public void Set(ACIceCreamItemProgressModel model, ACIngredUpgradeModel upgradeModel)
        {
            _upgradeModel = upgradeModel;
            Id = model.id;
            IACICMenuPopInfoIngred ingredInfo = upgradeModel;
            // The icon follows the current level, while NextStepModel comes from the config's step
            // for this progress item.
            imgIcon.sprite = ingredInfo.GetStepSprite(model.Level);
            NextStepModel = _controller.MenuController.Sys.GameConfig.GetIngredStep(model);
            bool upgradeable = NextStepModel != null;
            int cur =  model.Level;
            int max = _controller.MenuController.Sys.GameConfig.MaxIngredSteps(Id);
            txtTitle.text = ingredInfo.GetUpgradeName(upgradeModel);
            coinsGroup.SetActive(upgradeable);
            btnUpgrade.SetActive(upgradeable);
            txtMaxedOut.gameObject.SetActive(!upgradeable);
            if (!upgradeable)
            {
                hudPrice.Max(cur + "/" + max);
            }
            else
            {
                // Labels count against the cap, e.g. level 2 of 5 shows "2/5" → "3/5", and the
                // fill is 2 / 5 = 0.4.
                hudPrice.Set(model.Level + "/" + max, (model.Level + 1) + "/" + max);
                hudPrice.Fill((float)cur / max);
            }
            dots.Set(model);
            int balance = _controller.MenuController.Sys.Coins;
            if (NextStepModel != null)
            {
                // The price label is written only when a next step exists. In the maxed state it
                // keeps its old text behind the hidden coin group.
                txtCoins.text = "" + NextStepModel.priceCoin;
                bool canBuy = balance >= NextStepModel.priceCoin;
                if (!canBuy)
                {
                    // Each Set with an unaffordable price spawns one pooled CoinNotEnough effect
                    // under the coin group. The effect grows from 10x to 35x in 0.5 s and returns
                    // to the pool on completion.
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
            hudPrice.Init();
        }
    }
}
