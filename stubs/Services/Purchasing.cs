// Stand-in for Unity IAP (UnityEngine.Purchasing): no store is reached and nothing is paid.
// The store knows the products the ConfigurationBuilder added, each with no price (0) and available;
// every InitiatePurchase answers unpaid (OnPurchaseFailed, PaymentDeclined) and grants nothing.
// Only StoreStandIn.Approve, which tests alone call, makes the store approve a purchase: the listener's
// ProcessPurchase then gets that product, as a real store's approval would reach it.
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

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static StandardPurchasingModule instance;

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null)
            {
                instance = new StandardPurchasingModule();
            }
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            foreach (ProductDefinition known in products)
            {
                if (known.id == id)
                {
                    return this;
                }
            }
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        // The stand-in store has no prices.
        public decimal localizedPrice { get; private set; }

        internal ProductMetadata(decimal localizedPrice)
        {
            this.localizedPrice = localizedPrice;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            this.metadata = new ProductMetadata(0m);
            this.availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> products = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                products.Add(new Product(definition));
            }
        }

        internal int Count
        {
            get { return products.Count; }
        }

        public Product WithID(string id)
        {
            foreach (Product product in products)
            {
                if (product.definition.id == id)
                {
                    return product;
                }
            }
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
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
        void InitiatePurchase(Product product);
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

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                // Unity IAP fails initialization when no product can be had.
                Engine.Print("store: no products -> initialize failed");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            StoreStandIn.Controller controller = new StoreStandIn.Controller(listener, new ProductCollection(builder.products));
            StoreStandIn.current = controller;
            Engine.Print("store: initialized with " + controller.products.Count + " products, no prices");
            listener.OnInitialized(controller, controller);
        }
    }

    public static class StoreStandIn
    {
        // The store of the last UnityPurchasing.Initialize.
        internal static Controller current;

        /// <summary>
        /// Test hook (not Unity API; no setting, command or file of the game reaches it): the store approves a
        /// purchase of that product, and the listener's ProcessPurchase gets it as a real store's approval.
        /// </summary>
        public static void Approve(string productId)
        {
            if (current == null)
            {
                throw new InvalidOperationException("The store stand-in is not initialized: nothing to approve.");
            }

            Product product = current.products.WithID(productId);
            if (product == null)
            {
                throw new ArgumentException("The store stand-in knows no product '" + productId + "'.", "productId");
            }

            Engine.Print("store: purchase approved " + productId);
            if (product.definition.type != ProductType.Consumable && !current.owned.Contains(product))
            {
                current.owned.Add(product);
            }
            current.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        internal class Controller : IStoreController, IExtensionProvider, IAppleExtensions
        {
            internal readonly IStoreListener listener;
            internal readonly List<Product> owned = new List<Product>();   // approved non-consumables, for restores
            private readonly ProductCollection productCollection;

            internal Controller(IStoreListener listener, ProductCollection productCollection)
            {
                this.listener = listener;
                this.productCollection = productCollection;
            }

            public ProductCollection products
            {
                get { return productCollection; }
            }

            public void InitiatePurchase(Product product)
            {
                // Nobody pays here: the store declines every purchase it is asked for.
                Engine.Print("store: purchase " + product.definition.id + " -> not paid (" + PurchaseFailureReason.PaymentDeclined + ")");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                if (this is T)
                {
                    return (T)(object)this;
                }
                return default(T);
            }

            // Restoring hands back the non-consumables this store approved, then reports the restore done.
            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.Print("store: restore transactions (" + owned.Count + " owned)");
                foreach (Product product in owned.ToArray())
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
