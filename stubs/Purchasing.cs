// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: a store that initializes on the
// next frame with the products it was given and answers every purchase unpaid. Only a test's own
// call (AcceptsPayment) makes it pay, and then it processes the purchase.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension {
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing {

    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }

    public class ProductDefinition {
        internal ProductDefinition(string id) { this.id = id; }
        public string id { get; }
        public string storeSpecificId { get { return id; } }
    }

    public class ProductMetadata {
        internal ProductMetadata(string title, string price) { localizedTitle = title; localizedPriceString = price; }
        public string localizedTitle { get; }
        public string localizedPriceString { get; }
    }

    public class Product {
        internal Product(string id) {
            definition = new ProductDefinition(id);
            // The title is the id's last part; the price is read from its digits (potion520: $5.20).
            string title = id.Substring(id.LastIndexOf('.') + 1);
            string digits = new string(System.Array.FindAll(title.ToCharArray(), char.IsDigit));
            metadata = new ProductMetadata(title, digits.Length > 0 ? "$" + (int.Parse(digits) / 100.0).ToString("0.00") : "$0.99");
        }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here; Unity reports false for a product the store did not make available.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public class StandardPurchasingModule : IPurchasingModule {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder {
        internal readonly List<string> ids = new List<string>();

        /// <summary>
        /// The modules passed in are ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing {
        /// <summary>Only a test sets it: the store then takes the payment.</summary>
        public static bool AcceptsPayment;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            Store store = new Store(listener);
            foreach (string id in builder.ids) {
                store.products.all.Add(new Product(id));
            }
            EngineLoop.Later(() => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider {
            readonly IStoreListener listener;
            internal Store(IStoreListener listener) { this.listener = listener; products = new ProductCollection(); }

            public ProductCollection products { get; }

            public void InitiatePurchase(Product product) {
                EngineLoop.Later(() => {
                    if (AcceptsPayment) {
                        // The result of ProcessPurchase is ignored, so a Pending answer is never
                        // completed or delivered again; Unity keeps pending purchases and delivers
                        // them again on a later start.
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    } else {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }
        }
    }
}
