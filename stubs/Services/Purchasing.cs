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
        NonConsumable = 1
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined = 5
    }

    // Never reported: the stand-in store always initializes.
    public enum InitializationFailureReason
    {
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
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId => id;

        internal ProductDefinition(string id)
        {
            this.id = id;
        }
    }

    public class ProductMetadata
    {
        // The stand-in store has no prices: 0.
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase => true;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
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

    // Apple's store only; the game runs on Android (Application.platform), where the scripts never ask for it.
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn.Controller controller = new StoreStandIn.Controller(listener, new ProductCollection(builder.products));
            StoreStandIn.current = controller;
            Engine.Print("store: initialized with " + builder.products.Count + " products, no prices");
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
            Engine.Print("store: purchase approved " + productId);
            current.listener.ProcessPurchase(new PurchaseEventArgs(current.products.WithID(productId)));
        }

        internal class Controller : IStoreController, IExtensionProvider
        {
            internal readonly IStoreListener listener;

            internal Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                // Nobody pays here: the store declines every purchase it is asked for.
                Engine.Print("store: purchase " + product.definition.id + " -> not paid (" + PurchaseFailureReason.PaymentDeclined + ")");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            // The store has no extensions.
            public T GetExtension<T>()
            {
                return default(T);
            }
        }
    }
}
