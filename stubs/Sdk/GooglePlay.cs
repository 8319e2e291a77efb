// Stand-in for the Google Play billing wrapper: every purchase answers unpaid, at once.
using System;
using UnityEngine;

public static class GooglePlayBilling
{
    // onResult(sku, orderId, paid): no store here, so paid is always false.
    public static void Purchase(string sku, string orderId, Action<string, string, bool> onResult)
    {
        Debug.Log("GooglePlayBilling: purchase of " + sku + " for order " + orderId + " asked for, unpaid");
        onResult(sku, orderId, false);
    }
}
