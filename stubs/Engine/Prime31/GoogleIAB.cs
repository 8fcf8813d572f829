// Stand-in for Prime31's GoogleIAB (the Google Play in-app billing plugin) and GoogleIABManager (its answers as events): a store that takes no payment, so every purchase is answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
}

public class GoogleIAB
{
    // Google Play's billing response codes that this store answers with.
    public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
    public const int BILLING_RESPONSE_RESULT_ERROR = 6;

    public static string publicKey;

    // The SKUs that the store is paid for. Empty, so nothing is paid; only code in tests/ may add to it.
    public static readonly List<string> paidSkus = new List<string>();

    // How the store answers a purchase that is not paid: the payment does not go through (ERROR); a buyer who
    // leaves the payment sheet is USER_CANCELED. Never a success.
    public static int unpaidResponse = BILLING_RESPONSE_RESULT_ERROR;

    public static void init(string publicKey)
    {
        GoogleIAB.publicKey = publicKey;
        Debug.Log("GoogleIAB.init");
    }

    // Answers with the purchases the buyer holds among the SKUs: none, as this store keeps no purchase (and lists
    // no SKU details); fails before init.
    public static void queryInventory(string[] skus)
    {
        Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus));
        if (null == publicKey)
        {
            GoogleIABManager.queryInventoryFailed("billing is not set up: init was not called");
            return;
        }
        GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
    }

    public static void purchaseProduct(string sku)
    {
        if (paidSkus.Contains(sku))
        {
            GooglePurchase purchase = new GooglePurchase { productId = sku };
            Debug.Log("GoogleIAB.purchaseProduct " + sku + ": paid");
            GoogleIABManager.purchaseSucceeded(purchase);
        }
        else
        {
            string error = BILLING_RESPONSE_RESULT_USER_CANCELED == unpaidResponse ? "User canceled" : "Payment not completed: this store takes no payment";
            Debug.Log("GoogleIAB.purchaseProduct " + sku + ": not paid (response " + unpaidResponse + ": " + error + ")");
            GoogleIABManager.purchaseFailed(error, unpaidResponse);
        }
    }
}

// The plugin's answers, fired on the main thread as the native side reports them.
public static class GoogleIABManager
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    // The error and Google Play's response code.
    public static event Action<string, int> purchaseFailedEvent;

    internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (null != queryInventorySucceededEvent) queryInventorySucceededEvent(purchases, skus);
    }

    internal static void queryInventoryFailed(string error)
    {
        Debug.Log("GoogleIABManager.queryInventoryFailed " + error);
        if (null != queryInventoryFailedEvent) queryInventoryFailedEvent(error);
    }

    internal static void purchaseSucceeded(GooglePurchase purchase)
    {
        if (null != purchaseSucceededEvent) purchaseSucceededEvent(purchase);
    }

    internal static void purchaseFailed(string error, int response)
    {
        if (null != purchaseFailedEvent) purchaseFailedEvent(error, response);
    }
}
