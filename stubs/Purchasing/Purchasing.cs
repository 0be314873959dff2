// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that knows the products it is given and declines every purchase unless a test pays it.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    /// <summary>The test-only switch: set by a test, the next purchase is paid. Nothing else sets it.</summary>
    public static class StandInBilling
    {
        public static bool PayNextPurchase;
    }

    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason { }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class ProductDefinition
    {
        public string id { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            // Every product gets the fixed price string $0.99, while Unity IAP fills metadata from
            // the store's localised listing.
            metadata = new ProductMetadata("$0.99");
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return Array.Find(all, p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IDetailedStoreListener : IStoreListener
    {
        void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool, string> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The type argument is ignored, while Unity IAP keeps it on the product definition.
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Initialises at once with the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Calls OnInitialized before returning, while Unity IAP initialises asynchronously and
            // can report a failure instead.
            var store = new Store(listener, builder.products.ConvertAll(d => new Product(d)).ToArray());
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider, IGooglePlayStoreExtensions
        {
            private readonly IStoreListener _listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, Product[] all)
            {
                _listener = listener;
                products = new ProductCollection(all);
            }

            public void InitiatePurchase(Product product)
            {
                if (StandInBilling.PayNextPurchase)
                {
                    StandInBilling.PayNextPurchase = false;
                    Debug.Log("[billing] paid " + product.definition.id);
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                // Without the test flag every purchase fails with PaymentDeclined through
                // OnPurchaseFailed, while Unity IAP opens the store's own purchase flow.
                Debug.Log("[billing] declined " + product.definition.id);
                ((IDetailedStoreListener) _listener).OnPurchaseFailed(product, new PurchaseFailureDescription(product.definition.id, PurchaseFailureReason.PaymentDeclined, null));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return (T) (object) this;
            }

            /// <summary>Restoring finds nothing to restore.</summary>
            public void RestoreTransactions(Action<bool, string> callback)
            {
                Debug.Log("[billing] restore: nothing to restore");
                callback(true, null);
            }
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public class PurchaseFailureDescription
    {
        public PurchaseFailureReason reason { get; }

        public PurchaseFailureDescription(string productId, PurchaseFailureReason reason, string message)
        {
            // productId and message are dropped, while Unity IAP keeps them as properties.
            this.reason = reason;
        }
    }
}
