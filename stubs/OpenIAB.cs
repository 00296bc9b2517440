// Stand-in for the OpenIAB in-app billing store. No store can be reached here, so every purchase
// answers unpaid; only a test's own call to PayNextPurchase makes the next one paid.
namespace OnePF
{
    public static class OpenIAB
    {
        static bool paysNext;

        public static void PayNextPurchase() { paysNext = true; }

        /// <summary>Asks the store for the product; true when it was paid.</summary>
        public static bool purchaseProduct(string sku)
        {
            bool paid = paysNext;
            paysNext = false;
            UnityEngine.Debug.Log("Purchase of " + sku + (paid ? ": paid" : ": not paid"));
            return paid;
        }
    }
}
