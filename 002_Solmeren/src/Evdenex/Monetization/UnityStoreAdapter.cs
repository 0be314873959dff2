using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace Evdenex.Monetization
{
    /// <summary>
    /// Implements both the detailed and the older Unity IAP listener interfaces, so each failure
    /// callback has two overloads, one per interface.
    /// </summary>
    public class UnityStoreAdapter : IDetailedStoreListener, IStoreListener, IStoreAdapter
    {
        private IStoreController _storeController;
        private IExtensionProvider _storeExtensionProvider;
        private IStoreManager _storeManager;
        /// <summary>
        /// Settable only inside the adapter, so code outside it can read the initialised state but
        /// never change it.
        /// </summary>
        public bool HasInit 
        {
            get;
            private set; 
        }

        public void MakePurchase(string productId) { }

        public void RestorePurchase() { }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions) { }

        public void OnInitializeFailed(InitializationFailureReason error) { }

        public void OnInitializeFailed(InitializationFailureReason reason, string error) { }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) { }

        /// <summary>
        /// The detailed overload gets a PurchaseFailureDescription, which carries more than the
        /// bare reason in the overload above.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureDescription failureReason) { }

        /// <summary>
        /// Under Unity IAP, returning Pending leaves the transaction open for the store to
        /// redeliver; Complete closes it.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) { return default; }

        private async void InitializePurchasing() { }

        private void OnInitResult(bool result, string error) { }
    }
}
