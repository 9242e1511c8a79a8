// Stand-in for the app store's in-app purchase service (AppStore.Store): it knows no payment, so
// every purchase fails, and restore finds only products marked owned, which nothing but a test's
// own call (MarkOwnedForTest) can do. It answers at once through the callbacks and prints one line:
//   "store: purchase of SKU failed: no payment" | "store: purchase of SKU failed: already owned"
//   "store: restore found nothing" | "store: restore found SKU, SKU"
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppStore
{
    /// <summary>Why a purchase failed.</summary>
    public enum StoreError
    {
        /// <summary>No payment could be taken.</summary>
        PaymentUnavailable,

        /// <summary>The player already owns the product.</summary>
        AlreadyOwned
    }

    public static class Store
    {
        private static readonly SortedSet<string> owned = new SortedSet<string>(StringComparer.Ordinal);

        /// <summary>
        /// Buys sku: onPurchased(sku) when bought, otherwise onFailed(sku, why). Here nothing is ever
        /// bought: a product not owned fails with PaymentUnavailable, an owned one with AlreadyOwned.
        /// </summary>
        public static void Purchase(string sku, Action<string> onPurchased, Action<string, StoreError> onFailed)
        {
            StoreError error = owned.Contains(sku) ? StoreError.AlreadyOwned : StoreError.PaymentUnavailable;
            Console.WriteLine("store: purchase of " + sku + " failed: "
                + (error == StoreError.AlreadyOwned ? "already owned" : "no payment"));
            onFailed?.Invoke(sku, error);
        }

        /// <summary>Answers with the products the player owns; an empty list when there are none.</summary>
        public static void Restore(Action<IList<string>> onRestored)
        {
            List<string> found = owned.ToList();
            Console.WriteLine("store: restore found " + (found.Count == 0 ? "nothing" : string.Join(", ", found)));
            onRestored?.Invoke(found);
        }

        /// <summary>For tests only: the player owns sku from now on (in this process).</summary>
        public static void MarkOwnedForTest(string sku)
        {
            owned.Add(sku);
        }
    }
}
