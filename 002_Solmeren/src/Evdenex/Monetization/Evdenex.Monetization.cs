/*
 * Declares the contract a store manager offers on top of Unity IAP: callers read a product list,
 * start purchases by id and learn of outcomes through delegate properties for init failure,
 * purchase progress, success, failure and the restore stages. A separate adapter interface covers
 * the billing side with an init flag and purchase and restore calls, and two enums name why a
 * purchase or a restore could not go ahead.
 */
using Il2CppDummyDll;
using Evdenex.Core;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace Evdenex.Monetization
{
    [Token(Token = "0x20000E9")]
    public interface IStoreManager : ISystem
    {
        /// <summary>
        /// Each callback is a settable delegate property, so assigning with = replaces any handler
        /// already set, while += reads the current value, combines and writes it back.
        /// </summary>
        [Token(Token = "0x170000E0")]
        Action<InitializationFailureReason> OnInitStoreFailed { [Token(Token = "0x6000595")] get; [Token(Token = "0x6000596")] set; }
        [Token(Token = "0x170000E1")]
        Action<Product> OnPurchaseSuccess { [Token(Token = "0x6000597")] get; [Token(Token = "0x6000598")] set; }
        [Token(Token = "0x170000E2")]
        Action<PurchaseFailureDescription> OnPurchaseFailed { [Token(Token = "0x6000599")] get; [Token(Token = "0x600059A")] set; }
        [Token(Token = "0x170000E3")]
        Action<PurchasingStatus> OnPurchasing { [Token(Token = "0x600059B")] get; [Token(Token = "0x600059C")] set; }
        [Token(Token = "0x170000E4")]
        Action OnPurchaseRestoreStart { [Token(Token = "0x600059D")] get; [Token(Token = "0x600059E")] set; }
        [Token(Token = "0x170000E5")]
        Action OnPurchaseRestoreSuccess { [Token(Token = "0x600059F")] get; [Token(Token = "0x60005A0")] set; }
        [Token(Token = "0x170000E6")]
        Action<RestorePurchaseFailStatus> OnPurchaseRestoreFailed { [Token(Token = "0x60005A1")] get; [Token(Token = "0x60005A2")] set; }
        [Token(Token = "0x170000E7")]
        List<StoreProductData> StoreProducts { [Token(Token = "0x60005A3")] get; }

        [Token(Token = "0x60005A4")]
        void OnStoreInitialized(Product[] products);
        [Token(Token = "0x60005A5")]
        void MakePurchase(string id);
    }

    [Token(Token = "0x20000EB")]
    public enum PurchasingStatus
    {
        [Token(Token = "0x40001FA")]
        Purchasing,
        [Token(Token = "0x40001FB")]
        IdNotFound,
        [Token(Token = "0x40001FC")]
        NotInitialized
    }

    [Token(Token = "0x20000EC")]
    public enum RestorePurchaseFailStatus
    {
        [Token(Token = "0x40001FE")]
        NotInitialized,
        [Token(Token = "0x40001FF")]
        UnsupportedPlatform,
        [Token(Token = "0x4000200")]
        NotAvailable,
        NoItems
    }

    /// <summary>
    /// The billing service under a store manager.
    /// </summary>
    public interface IStoreAdapter
    {
        bool HasInit { get; }
        void MakePurchase(string productId);
        /// <summary>
        /// Returns nothing, so any restore result has to be reported by some means other than a
        /// return value.
        /// </summary>
        void RestorePurchase();
    }

    [Token(Token = "0x20000E8")]
    [Serializable]
    public class StoreProductData
    {
        [Token(Token = "0x40001F7")]
        [FieldOffset(Offset = "0x10")]
        public string id;
        [Token(Token = "0x40001F8")]
        [FieldOffset(Offset = "0x18")]
        public ProductType type;
    }
}
