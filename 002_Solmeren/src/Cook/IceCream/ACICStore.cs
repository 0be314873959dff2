/*
 * Runs the ice cream shop's in-app store on top of the shared store system. Buttons call
 * PurchaseCoins, which registers success and failure handlers and then calls MakePurchase. A
 * successful purchase credits the coins and candies configured for that product id and resyncs
 * both HUD counters. Failures show an alert unless the player cancelled. StartSystem wires up the
 * buttons, alert and panels, and the view stays non-interactable until OnStoreInitialized fills in
 * localised prices. Show opens or closes the canvas through the panel animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Evdenex.Chrono;
using Evdenex.Core;
using Evdenex.Monetization;

namespace Solmeren.Cook.IceCream
{
    public class ACICStore : SolmerenStoreSystem
    {
        /// <summary>
        /// Per-product payout; the id inherited from StoreProductData is matched against the
        /// purchased product's definition id.
        /// </summary>
        [Serializable]
        public class ProdData : StoreProductData
        {
            public int coins;
            public int candies;
        }


        public CanvasGroup viewGroup;
        public List<ACICStoreBuyCoins> storeItems;
        public List<ProdData> products;
        public List<ACICStorePanelAnim> panelAnims;
        public ACICHudCoins hudCoins;
        public ACICHudCandies hudCandies;

        public ACICStoreAlert alert;
        public GameObject txtRestore;
        public int coinsForWatchAd = 100;
        public string txtPurchaseFailsStoreInit = "Store is not ready";
        public string txtNoItemsToRestore = "Nothing to restore";
        public string txtPurchaseFailed = "Purchase failed";
        public string txtDuplicateTransaction = "Already purchased";

        /// <summary>
        /// True while any panel is still tweening in or out.
        /// </summary>
        public bool IsAnimating => panelAnims.Exists(x => x.IsAnimating);

        /// <summary>
        /// Hands the serialized list to the base class as a new list of the base type on each read.
        /// </summary>
        public override List<StoreProductData> StoreProducts => products.ConvertAll(x => (StoreProductData) x);

        public override void RestorePurchase()
        {
            if (!IsInitialized)
            {
                alert.SetText(txtPurchaseFailsStoreInit).Show();
                return;
            }

            // Handlers are reassigned on every call, replacing earlier ones. Both paths hide the
            // loading overlay, and a restore with no items gets its own message.
            _loading.Show();
            OnPurchaseRestoreSuccess = () => _loading.Hide();
            OnPurchaseRestoreFailed = (
                status =>
                {
                    _loading.Hide();
                    if (status == RestorePurchaseFailStatus.NoItems)
                        alert.SetText(txtNoItemsToRestore).Show();
                    else
                        alert.SetText(txtPurchaseFailed).Show();
                });
            base.RestorePurchase();
        }

        public void WatchAdForCoins()
        {
            // Coins are credited and the HUD resynced only from the callback the ad system
            // invokes.
            _ads.WatchAd(() =>
            {
                _sys.ChangeCoins(coinsForWatchAd);
                hudCoins.Sync(true);
            });
        }

        public void PurchaseCandies()
        {
            // Candies go through the same purchase path; the payout comes from whatever coins and
            // candies the ProdData entry with this id lists.
            PurchaseCoins("ca-cookicechime-purchase-candy-10");
        }

        public void PurchaseCoins(string prod)
        {
            if (!IsInitialized)
            {
                alert.SetText(txtPurchaseFailsStoreInit).Show();
                return;
            }
            // Input stays blocked for the whole transaction and is restored in both the success
            // and the failure handler.
            viewGroup.interactable = false;

            _loading.Show();
            OnPurchaseSuccess = (
                purchased =>
                {
                    _loading.Hide();
                    viewGroup.interactable = true;

                    // A purchased product with no ProdData entry credits nothing, but both HUD
                    // counters still resync.
                    var pd = products.Find(x => x.id == purchased.definition.id);
                    if (pd != null)
                        _sys.PurchaseCoins(pd.coins);
                    if (pd != null)
                        _sys.Candies += pd.candies;
                    hudCoins.Sync(true);
                    hudCandies.Sync(true);
                });
            OnPurchaseFailed = (reason =>
                {
                    _loading.Hide();
                    viewGroup.interactable = true;

                    switch (reason.reason)
                    {
                        case PurchaseFailureReason.DuplicateTransaction:
                            alert.SetText(txtDuplicateTransaction).Show();
                            break;
                        // A cancel closes without any alert.
                        case PurchaseFailureReason.UserCancelled:
                            break;
                        default:
                            alert.SetText(txtPurchaseFailed).Show();
                            break;
                    }
                });
            MakePurchase(prod);
        }

        public void Show(bool flag = true)
        {
            if (flag)
            {
                GetComponent<Canvas>().enabled = true;
                hudCoins.Sync(true);
                hudCandies.Sync(true);
                panelAnims.ForEach(anim => anim.Show());
                return;
            }

            // Each panel hides on its own, and the canvas is disabled once the last panel in the
            // list finishes hiding.
            for (var i = 0; i < panelAnims.Count; i++)
            {
                var isLast = i == panelAnims.Count - 1;
                panelAnims[i].Hide(() =>
                {
                    if (isLast)
                        GetComponent<Canvas>().enabled = false;
                });
            }
        }

        public override void OnStoreInitialized(Product[] products)
        {
            // Keeps a copy of the products so RenderStoreItems can match them to buttons; input is
            // enabled only after prices are set.
            _products = new List<Product>(products);
            RenderStoreItems();
            viewGroup.interactable = true;
        }

        public override void InitSystem()
        {
            _sys = WEngine.Ins.GetManager<ACICSystem>();
            _ads = WEngine.Ins.GetManager<ACICAdSystem>();
            _sfx = WEngine.Ins.GetManager<IGlobalAudioManager>();
        }

        public override void StartSystem(WEngine gameEngine)
        {
            // Stays non-interactable until OnStoreInitialized enables it.
            viewGroup.interactable = false;

            _loading = gameEngine.GetManager<SolmerenLoading>();

            alert.Init(gameEngine);

            // Buttons need the store reference before any Tap reaches PurchaseCoins.
            storeItems.ForEach(si => si.Init(this));
            panelAnims.ForEach(anim => anim.Init());
            // The store may report itself initialised at once, so the base starts it last.
            base.StartSystem(gameEngine);
        }

        public override void UpdateSystem(float dt)
        {
            _timer?.Poll(dt);
        }

        private void RenderStoreItems()
        {
            foreach (var product in _products)
            {
                var prodId = product.definition.id;
                // Products with no matching button are skipped, and a button with no matching
                // product keeps its existing price text.
                var si = storeItems.Find(x => x.prodId == prodId);
                if (si != null)
                    si.SetPrice(product.metadata.localizedPriceString);
            }
        }

#region private/internal properties
        private List<Product> _products;
        private ACICAdSystem _ads;
        private ACICSystem _sys;
        private IGlobalAudioManager _sfx;
        private SolmerenLoading _loading;
        private ObservableTimer _timer;
#endregion
    }
}
