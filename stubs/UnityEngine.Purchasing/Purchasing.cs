// Stand-in for Unity IAP (UnityEngine.Purchasing). Billing is not rebuilt: Initialize hands the listener
// a store holding the products that the builder added, with no prices, and every purchase it is asked
// for answers unpaid (OnPurchaseFailed, PaymentDeclined). Nothing here makes a purchase pass.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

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
        ProductUnavailable,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }

        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Never holds a store price in this stub; Unity IAP fills it in from the store after
        /// initialization.
        /// </summary>
        public string localizedPriceString { get; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Fixed at true here; in Unity IAP it depends on the store.
        /// </summary>
        public bool availableToPurchase => true;

        public Product(string id)
        {
            definition = new ProductDefinition(id);
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(IEnumerable<Product> products)
        {
            all = products.ToList();
        }

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        /// <summary>
        /// Both modules are ignored here, as is AddProduct's product type.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Calls OnInitialized at once, inside Initialize, and never calls OnInitializeFailed;
            // Unity IAP answers later, after reaching the store.
            listener.OnInitialized(new UnpaidStore(listener, builder.products), new NoExtensions());
        }

        class UnpaidStore : IStoreController
        {
            readonly IStoreListener listener;

            public UnpaidStore(IStoreListener listener, IEnumerable<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>No store-specific extensions: there is no Apple store here.</summary>
        class NoExtensions : IExtensionProvider
        {
            public T GetExtension<T>() where T : IStoreExtension => default;
        }
    }
}
