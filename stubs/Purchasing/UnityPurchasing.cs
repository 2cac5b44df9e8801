// Stand-in for Unity IAP (UnityEngine.Purchasing): a store offering the products the builder
// added; a frame after a purchase starts, it is cancelled unless a test approved purchases.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable, NonConsumable, Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete, Pending
    }

    public enum PurchaseFailureReason
    {
        UserCancelled
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly string storeSpecificId;

        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        /// <summary>
        /// Every product is purchasable here, unlike Unity IAP, where this depends on what the
        /// store reports.
        /// </summary>
        public readonly bool availableToPurchase = true;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal ProductCollection(List<string> ids)
        {
            foreach (string id in ids)
            {
                all.Add(new Product(new ProductDefinition(id)));
            }
        }

        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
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

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module is ignored in this stub, whereas Unity IAP configures its stores from the
            // modules it is given.
            return new ConfigurationBuilder();
        }

        public void AddProduct(string id, ProductType type)
        {
            // Only the id is kept here and the product type is dropped; Unity IAP records the type
            // in the product definition.
            ids.Add(id);
        }
    }

    public static class UnityPurchasing
    {
        private static bool approvePurchases;

        /// <summary> For tests only: whether purchases started from now on are paid. </summary>
        public static void ApprovePurchases(bool approve)
        {
            approvePurchases = approve;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, new ProductCollection(builder.ids));
            // The listener is told at once, inside Initialize, whereas Unity IAP calls
            // OnInitialized later, after the store has answered.
            listener.OnInitialized(store, store);
        }

        // The controller, the extension provider and the (empty) Apple extensions in one.
        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;
            private readonly ProductCollection collection;

            public Store(IStoreListener listener, ProductCollection collection)
            {
                this.listener = listener;
                this.collection = collection;
            }

            public ProductCollection products
            {
                get { return collection; }
            }

            public void InitiatePurchase(Product product)
            {
                bool paid = approvePurchases;
                Engine.Post(() =>
                {
                    if (paid)
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                    }
                });
            }

            public T GetExtension<T>()
            {
                return this is T ? (T)(object)this : default(T);
            }

            // No Apple store here, so a restore finds nothing.
            public void RestoreTransactions(Action<bool> callback)
            {
                Engine.Post(() => callback(false));
            }
        }
    }
}
