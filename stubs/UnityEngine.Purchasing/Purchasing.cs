// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no prices and no receipts that refuses every
// purchase as unpaid, unless a test has paid for the next one.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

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

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    /// <summary>Store-specific ids of a product, by store name.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private Dictionary<string, string> Ids = new Dictionary<string, string>();

        public void Add(string id, string store)
        {
            Ids[store] = id;
        }

        internal string Get(string store, string fallback)
        {
            return Ids.TryGetValue(store, out string id) ? id : fallback;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return Ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ConfigurationBuilder
    {
        internal List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first)
        {
            // The module is ignored here; Unity IAP builds its store from the module it is given.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = storeIDs == null ? id : storeIDs.Get(StoreName(), id);
            Products.Add(new Product(new ProductDefinition(id, storeId, type)));
            return this;
        }

        /// <summary>The store of the platform the game runs on.</summary>
        private static string StoreName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                // macOS players get the AppleAppStore ids here, where Unity IAP reads the
                // MacAppStore entry; any platform not listed gets the GooglePlay ids.
                case RuntimePlatform.OSXPlayer:
                    return "AppleAppStore";
                case RuntimePlatform.TizenPlayer:
                    return "TizenStore";
                default:
                    return "GooglePlay";
            }
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    /// <summary>What the store tells of a product: no prices here.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get { return 0m; } }
        public string localizedPriceString { get { return string.Empty; } }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata();
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool hasReceipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        private List<Product> Products;

        internal ProductCollection(List<Product> products)
        {
            Products = products;
        }

        public Product WithID(string id)
        {
            return Products.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Whether the next purchase is paid.</summary>
        private static bool Paid;

        /// <summary>Answers the listener at once with a controller holding the builder's products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The listener is answered before Initialize returns and OnInitializeFailed is never
            // called, while Unity IAP answers asynchronously once the store replies.
            Store store = new Store(listener, new ProductCollection(builder.Products));
            listener.OnInitialized(store, store);
        }

        // For tests only: the player pays for the next purchase, which then succeeds once.
        public static void PayNextPurchase()
        {
            Paid = true;
        }

        /// <summary>The store's controller and extensions; it answers purchases on the next frame.</summary>
        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private IStoreListener Listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                Listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                {
                    product = new Product(new ProductDefinition(productId, productId, ProductType.Consumable));
                    Host.Later(() => Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                }
                else if (product.hasReceipt && product.definition.type == ProductType.NonConsumable)
                {
                    Host.Later(() => Listener.OnPurchaseFailed(product, PurchaseFailureReason.DuplicateTransaction));
                }
                else if (Paid)
                {
                    Paid = false;
                    product.hasReceipt = true;
                    product.transactionID = Guid.NewGuid().ToString("N");
                    // The value ProcessPurchase returns is ignored, so Pending acts as Complete
                    // here; Unity IAP keeps a pending purchase and delivers it again until it is
                    // confirmed.
                    Host.Later(() => Listener.ProcessPurchase(new PurchaseEventArgs(product)));
                }
                else
                {
                    Host.Later(() => Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                }
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            /// <summary>Nothing to restore: no receipts.</summary>
            public void RestoreTransactions(Action<bool> callback)
            {
                // The callback runs synchronously here; Unity IAP calls it only after the App
                // Store has finished restoring.
                callback(true);
            }
        }
    }
}
