// Stand-in for the engine's in-app purchasing package, UnityEngine.Purchasing (not the real package). It plays a
// store that is there but takes no money: Initialize answers OnInitialized with a controller holding the
// configured products; a purchase of a configured product fails with PaymentDeclined, of an unknown id with
// ProductUnavailable. Only a test's own call to StandInStore.SetPaid(productId) makes purchases of that product go
// through: the listener then gets ProcessPurchase with a receipt. Like a real store, every answer comes later, on
// the main thread (from the frame loop), never inside the call that asked.
using System;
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

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IPurchasingModule
    {
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        void OnInitializeFailed(InitializationFailureReason error, string message);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return s_instance;
        }
    }

    public class IDs
    {
        // store name -> the product's id in that store
        internal readonly Dictionary<string, string> ByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                ByStore[store] = id;
            }
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.RemoveAll(p => p.id == id);
            Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.Products);
            StandInStore.Later(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>
    /// The store of this stand-in: the controller and extension provider handed to OnInitialized, and the test hook
    /// that marks a product as paid. Only tests call SetPaid/Clear.
    /// </summary>
    public sealed class StandInStore : IStoreController, IExtensionProvider
    {
        private static readonly HashSet<string> s_paid = new HashSet<string>();

        static StandInStore()
        {
            // A fresh engine (EngineHost.Reset, as each test starts) forgets the paid products.
            EngineHost.ResetHooks += Clear;
        }

        private readonly IStoreListener m_listener;
        private readonly Dictionary<string, Product> m_products = new Dictionary<string, Product>();

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            m_listener = listener;
            foreach (ProductDefinition definition in definitions)
            {
                m_products[definition.id] = new Product(definition);
            }
        }

        /// <summary>Test hook: from now on, purchases of this product id succeed.</summary>
        public static void SetPaid(string productId)
        {
            lock (s_paid)
            {
                s_paid.Add(productId ?? "");
            }
        }

        /// <summary>Test hook: forget every product marked as paid.</summary>
        public static void Clear()
        {
            lock (s_paid)
            {
                s_paid.Clear();
            }
        }

        private static bool IsPaid(string productId)
        {
            lock (s_paid)
            {
                return s_paid.Contains(productId ?? "");
            }
        }

        public void InitiatePurchase(string productId)
        {
            Product product;
            if (productId == null || !m_products.TryGetValue(productId, out product))
            {
                Debug.LogWarning("Unable to purchase unknown product with id: " + productId);
                Product unknown = new Product(new ProductDefinition(productId, ProductType.Consumable));
                Later(() => m_listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            if (!IsPaid(productId))
            {
                Later(() => m_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                return;
            }
            string transaction = Guid.NewGuid().ToString("N");
            product.transactionID = transaction;
            product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"" + transaction + "\",\"Payload\":\"\"}";
            Later(() => m_listener.ProcessPurchase(new PurchaseEventArgs(product)));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (product == null)
            {
                Debug.LogError("Unable to confirm purchase with null Product");
            }
        }

        // Runs the store's answer on the main thread at the next frame, not inside the caller.
        internal static void Later(Action answer)
        {
            EngineHost.NextFrame(answer);
        }
    }
}
