// Stand-in for the store billing (Unity IAP) behind CompleteProject.Purchaser. No payment can be
// made here: every purchase answers unpaid, so nothing is credited.
using UnityEngine;

namespace CompleteProject
{
    public static class Purchaser
    {
        public static void BuyProductID(string productId)
        {
            Debug.Log("billing: " + productId + " was not paid; the purchase failed");
        }
    }
}
