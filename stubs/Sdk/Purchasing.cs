// Stand-in for Unity IAP (UnityEngine.Purchasing): the calls IAPController makes (not the real
// package; no billing service is contacted). The store answers unpaid: every purchase fails with
// PaymentDeclined, unless a test's own call to UnityPurchasing.ApprovePurchasesForTest(true) makes
// it approve. Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
        AppNotKnown,
        PurchasingUnavailable,
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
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
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
        public string localizedPriceString { get; }

        internal ProductMetadata(string title, string description, string currency, decimal price, string priceString)
        {
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currency;
            localizedPrice = price;
            localizedPriceString = priceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get; }

        internal Product(string id)
        {
            definition = new ProductDefinition(id);
            // Unlike a real store, every product gets the same made-up metadata: its id as the
            // title, US dollars, and a price of 0.99.
            metadata = new ProductMetadata(id, "Sample product " + id, "USD", 0.99m, "$0.99");
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The module argument is ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is ignored; only the id is kept, once.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!productIds.Contains(id))
            {
                productIds.Add(id);
            }
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool approvePurchases;

        /// <summary>
        /// Test surface, the only way to make the store approve: while true, InitiatePurchase
        /// answers ProcessPurchase instead of OnPurchaseFailed.
        /// </summary>
        public static void ApprovePurchasesForTest(bool approve)
        {
            approvePurchases = approve;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            EngineHost.Record("iap: initialize (" + builder.productIds.Count + " products)");
            Product[] products = builder.productIds.Select(id => new Product(id)).ToArray();
            StoreController controller = new StoreController(listener, products);
            EngineHost.Post(() =>
            {
                EngineHost.Record("iap: initialized");
                listener.OnInitialized(controller, new ExtensionProvider());
            });
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener listener;

            public StoreController(IStoreListener listener, Product[] products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.all.FirstOrDefault(p => p.definition.id == productId);
                if (product == null)
                {
                    // An unknown id is only recorded here. No failure callback reaches the
                    // listener.
                    EngineHost.Record("iap: purchase " + productId + " ignored, unknown product");
                    return;
                }
                bool approve = approvePurchases;
                EngineHost.Record("iap: purchase " + productId + (approve ? " (test approves)" : " (store answers unpaid)"));
                EngineHost.Post(() =>
                {
                    if (approve)
                    {
                        EngineHost.Record("iap: purchase " + productId + " approved");
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        EngineHost.Record("iap: purchase " + productId + " failed, " + PurchaseFailureReason.PaymentDeclined);
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }

        private class ExtensionProvider : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>()
            {
                // Only IAppleExtensions, or another interface this class implements, is returned.
                // Any other extension type gives its default, usually null.
                return this is T extension ? extension : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                EngineHost.Record("iap: restore transactions (nothing to restore)");
                // The callback always gets false, and no ProcessPurchase is replayed for earlier
                // purchases.
                EngineHost.Post(() => callback(false));
            }
        }
    }
}
