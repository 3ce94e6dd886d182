// Stand-in for Unity IAP's codeless button (UnityEngine.Purchasing): a purchase answers unpaid unless a test's own call sets the store to pay.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class Product
    {
        public string id { get; }
        public Product(string id) { this.id = id; }
    }

    public enum PurchaseFailureReason { PaymentDeclined }

    /// <summary>The store of this machine: it takes no payment unless a test says it does.</summary>
    public static class FakeStore
    {
        public static bool PaysForTests { get; private set; }
        public static void SetPaidForTests(bool paid) => PaysForTests = paid;
    }

    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
        public class OnPurchaseFailedEvent : UnityEvent<Product> { }

        public string productId;
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
        public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

        public void PurchaseProduct()
        {
            if (FakeStore.PaysForTests) onPurchaseComplete.Invoke(new Product(productId));
            else onPurchaseFailed.Invoke(new Product(productId));
        }
    }
}
