/*
 * An abstract store system that exposes purchase and restore callbacks as settable delegates.
 * StartSystem creates a UnityStoreAdapter and passes this object to it. RestorePurchase and
 * MakePurchase forward to that adapter, so they need StartSystem to have run first. Subclasses
 * supply the product list and can react to store initialization.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using Evdenex.Monetization;
using Evdenex.Core;

namespace Solmeren
{
    public abstract class SolmerenStoreSystem : MonoBehaviour, IStoreManager, ISystem
    {
        public Action<InitializationFailureReason> OnInitStoreFailed { get; set; }
        public Action<Product> OnPurchaseSuccess { get; set; }
        public Action<PurchaseFailureDescription> OnPurchaseFailed { get; set; }
        public Action<PurchasingStatus> OnPurchasing { get; set; }
        public Action OnPurchaseRestoreStart { get; set; }
        public Action OnPurchaseRestoreSuccess { get; set; }
        public Action<RestorePurchaseFailStatus> OnPurchaseRestoreFailed { get; set; }
        public abstract List<StoreProductData> StoreProducts { get; }
        
        private IStoreAdapter _storeAdapter;

        /// <summary>
        /// False until StartSystem has created the adapter, and after that until the adapter
        /// reports that it has initialized.
        /// </summary>
        public bool IsInitialized => _storeAdapter != null && _storeAdapter.HasInit;
        
        public virtual void RestorePurchase()
        {
            _storeAdapter.RestorePurchase();
        }
        
        public void MakePurchase(string id)
        {
            _storeAdapter.MakePurchase(id);
        }
        
        public virtual void OnStoreInitialized(Product[] products)
        {
        }
        
        public virtual void InitSystem()
        {
        }
        
        public virtual void StartSystem(WEngine gameEngine)
        {
            _storeAdapter = new UnityStoreAdapter(this);
        }
        
        public virtual void UpdateSystem(float dt)
        {
        }
    }
}
