/*
 * Bridges Unity Purchasing to an IStoreManager. The constructor registers the manager's products,
 * and Unity Purchasing then calls back OnInitialized or OnInitializeFailed. Both callbacks go
 * through OnInitResult, which sets HasInit and either hands the store's products to the manager or
 * logs a warning. Until HasInit is true, MakePurchase and RestorePurchase report NotInitialized
 * and do nothing else. Purchase results arrive later through ProcessPurchase or OnPurchaseFailed
 * and are forwarded to the manager. ProcessPurchase and the restore callback share the _restored
 * counter.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace Evdenex.Monetization
{
    public class UnityStoreAdapter : IDetailedStoreListener, IStoreListener, IStoreAdapter
    {
        private IStoreController _storeController;
        private IExtensionProvider _storeExtensionProvider;
        private IStoreManager _storeManager;
        /// <summary>
        /// Counts ProcessPurchase calls since RestorePurchase last reset it; the restore callback
        /// reads it to choose between NoItems and success.
        /// </summary>
        private int _restored;
        /// <summary>
        /// Becomes true only through OnInitialized and false after a failed init, and gates both
        /// purchase and restore.
        /// </summary>
        public bool HasInit 
        {
            get;
            private set; 
        }

        /// <summary>
        /// Initialises the billing service with the manager's products.
        /// </summary>
        public UnityStoreAdapter(IStoreManager storeManager)
        {
            _storeManager = storeManager;
            // Initialisation completes asynchronously, so a purchase requested right after
            // construction still reports NotInitialized.
            InitializePurchasing();
        }

        public void MakePurchase(string productId)
        {
            if (!HasInit)
            {
                _storeManager.OnPurchasing?.Invoke(PurchasingStatus.NotInitialized);
                return;
            }
            // WithID yields null for an id that InitializePurchasing did not register.
            var product = _storeController.products.WithID(productId);
            // Purchasing only means the request was sent; the final outcome comes later through
            // ProcessPurchase or OnPurchaseFailed.
            _storeManager.OnPurchasing?.Invoke(product == null ? PurchasingStatus.IdNotFound : PurchasingStatus.Purchasing);
            if (product != null)
                _storeController.InitiatePurchase(product);
        }

        /// <summary>
        /// Purchases the store hands back during the restore come through ProcessPurchase; none
        /// means there was nothing to restore.
        /// </summary>
        public void RestorePurchase()
        {
            if (!HasInit)
            {
                _storeManager.OnPurchaseRestoreFailed?.Invoke(RestorePurchaseFailStatus.NotInitialized);
                return;
            }
            _storeManager.OnPurchaseRestoreStart?.Invoke();
            // Resetting here means only purchases delivered after this point count towards the
            // restore result.
            _restored = 0;
            // The error text is ignored. Example: ok is true and the store replays two purchases,
            // so _restored is 2 and the manager gets OnPurchaseRestoreSuccess; with ok false it
            // gets NotAvailable.
            _storeExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions((ok, error) =>
            {
                if (!ok)
                    _storeManager.OnPurchaseRestoreFailed?.Invoke(RestorePurchaseFailStatus.NotAvailable);
                else if (_restored == 0)
                    _storeManager.OnPurchaseRestoreFailed?.Invoke(RestorePurchaseFailStatus.NoItems);
                else
                    _storeManager.OnPurchaseRestoreSuccess?.Invoke();
            });
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _storeExtensionProvider = extensions;
            // The controller must be stored first, because OnInitResult reads its products.
            OnInitResult(true, null);
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Forwarding with a null message lets both failure overloads share one path.
            OnInitializeFailed(error, null);
        }

        public void OnInitializeFailed(InitializationFailureReason reason, string error)
        {
            _storeManager.OnInitStoreFailed?.Invoke(reason);
            OnInitResult(false, error);
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Wraps the bare reason in a description; a null product gives a null id instead of
            // throwing.
            OnPurchaseFailed(product, new PurchaseFailureDescription(product?.definition.id, failureReason, null));
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureDescription failureReason)
        {
            _storeManager.OnPurchaseFailed?.Invoke(failureReason);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            _restored++;
            _storeManager.OnPurchaseSuccess?.Invoke(args.purchasedProduct);
            // Complete marks the transaction finished right after the manager is notified, so
            // nothing is left pending.
            return PurchaseProcessingResult.Complete;
        }

        private async void InitializePurchasing()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // Only the ids added here can be found later by WithID in MakePurchase.
            _storeManager.StoreProducts.ForEach(x => builder.AddProduct(x.id, x.type));
            // Passing this adapter as the listener routes the init, purchase and failure callbacks
            // back into this class.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Once initialised, the manager gets the store's products.
        /// </summary>
        private void OnInitResult(bool result, string error)
        {
            HasInit = result;
            if (result)
                _storeManager.OnStoreInitialized(_storeController.products.all);
            else
                UnityEngine.Debug.LogWarning($"Store init failed: {error}");
        }
    }
}
