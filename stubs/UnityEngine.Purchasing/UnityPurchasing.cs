// Stand-in for Unity IAP (UnityEngine.Purchasing): an in-memory store that answers unpaid unless a test approves.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id;
        public ProductType type;
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Prices stay empty in this stub, where Unity IAP fills them from the store.
        /// </summary>
        public string localizedPriceString = "";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Test-only: set by a test's own call to have purchases paid; cleared on Host.Reset.
        public static bool approvePurchases;
        // The ids of the approved purchases, which restoring hands back (non-consumables only).
        static readonly List<string> bought = new List<string>();

        static UnityPurchasing()
        {
            Host.Resetting += () => { approvePurchases = false; bought.Clear(); };
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            // The listener gets OnInitialized at once, inside this call, and never
            // OnInitializeFailed; Unity IAP reports initialization later, asynchronously.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(string productId)
            {
                Product p = products.WithID(productId);
                if (p == null || !approvePurchases)
                {
                    listener.OnPurchaseFailed(p, p == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                bought.Add(productId);
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
            }

            /// <summary>
            /// Any extension type is answered with the store itself, so asking for one it doesn't
            /// implement throws InvalidCastException, unlike Unity IAP, which returns the
            /// registered extension.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            public void RestoreTransactions(Action<bool> callback)
            {
                foreach (Product p in products.all)
                {
                    if (p.definition.type == ProductType.NonConsumable && bought.Contains(p.definition.id))
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
                    }
                }
                callback(true);
            }
        }
    }
}
