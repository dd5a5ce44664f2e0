// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing): the store and its billing are not
// rebuilt. It answers unpaid: a purchase fails, unless a test's own call has paid for the next one.
// Prices are catalogue data, set by whoever plays the store.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public string id;
        public string localizedPriceString;
    }

    public interface IStoreListener
    {
        void OnInitialized(StoreController controller);
        PurchaseProcessingResult ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ConfigurationBuilder
    {
        internal List<Product> products = new List<Product>();

        public void AddProduct(string id, ProductType type) { products.Add(new Product { id = id }); }
    }

    public class StoreController
    {
        internal IStoreListener listener;
        internal List<Product> products;

        public Product WithID(string id) { return products.Find(p => p.id == id); }

        public void InitiatePurchase(string productId)
        {
            Product product = WithID(productId);
            if (UnityPurchasing.nextIsPaid)
            {
                UnityPurchasing.nextIsPaid = false;
                listener.ProcessPurchase(product);
            }
            else
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }

    public static class UnityPurchasing
    {
        public static Dictionary<string, string> catalogue = new Dictionary<string, string>();
        internal static bool nextIsPaid;

        // For a test only: the next purchase is paid.
        public static void PayNextPurchase() { nextIsPaid = true; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            foreach (Product p in builder.products) catalogue.TryGetValue(p.id, out p.localizedPriceString);
            listener.OnInitialized(new StoreController { listener = listener, products = builder.products });
        }
    }
}
