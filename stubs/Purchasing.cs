// Stand-in for Unity IAP (UnityEngine.Purchasing): there is no store. Initialisation succeeds with
// the configured products; every purchase is answered unpaid (OnPurchaseFailed, UserCancelled) on
// the player loop (Host.Post). Only a test may make the next purchase pay: FakeStore.PayNext().
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    /// <summary>Apple's store features; off Apple platforms they do nothing.</summary>
    public interface IAppleExtensions
    {
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        void RestoreTransactions(Action<bool> callback);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId => id;
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true here, for every product; in Unity IAP it is false for a product that the
        /// store did not offer at initialisation.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
        public AppStore appStore => AppStore.NotSpecified;
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        /// <summary>
        /// The module argument is ignored and each call returns a new builder. In Unity IAP, the
        /// module decides which store the configuration is for.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped, so a product carries only its id. Unity IAP keeps the
            // type in the product's definition.
            products.all.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new FakeStore { listener = listener, products = builder.products };
            Host.Post(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The store behind the controller. PayNext is for tests only.</summary>
    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static bool payNext;

        static FakeStore()
        {
            Host.Resetting += () => payNext = false;
        }

        /// <summary>Test only: the next InitiatePurchase pays (ProcessPurchase) instead of failing.</summary>
        public static void PayNext() => payNext = true;

        internal IStoreListener listener;
        public ProductCollection products { get; internal set; }

        public void InitiatePurchase(Product product)
        {
            bool paid = payNext;
            payNext = false;
            Host.Post(() =>
            {
                // The PurchaseProcessingResult returned by ProcessPurchase is ignored, so Pending
                // leaves nothing outstanding. Unity IAP keeps a pending purchase open until it is
                // confirmed.
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
            });
        }

        public T GetExtension<T>() => (T)(object)this;

        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

        public void RestoreTransactions(Action<bool> callback) => Host.Post(() => callback(false));
    }
}
