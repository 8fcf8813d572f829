// Stand-in for Prime31's GoogleIAB (the Google Play in-app billing plugin): records and logs what it is told; the store owns nothing here, so every purchase stays unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
    public static string publicKey;
    public static readonly List<string[]> queries = new List<string[]>();

    // The SKUs that the store reports as bought. Empty, so nothing is paid; only code in tests/ may add to it.
    public static readonly List<string> paidSkus = new List<string>();

    // The inventory answer (the bought SKUs among those asked), as the plugin's queryInventorySucceededEvent gives it.
    public static event Action<List<string>> queryInventorySucceededEvent;

    public static void init(string publicKey)
    {
        GoogleIAB.publicKey = publicKey;
        Debug.Log("GoogleIAB.init");
    }

    public static void queryInventory(string[] skus)
    {
        queries.Add(skus);
        var bought = new List<string>();
        foreach (string sku in skus)
            if (paidSkus.Contains(sku)) bought.Add(sku);
        Debug.Log("GoogleIAB.queryInventory " + string.Join(",", skus) + ": bought " + bought.Count);
        var answer = queryInventorySucceededEvent;
        if (answer != null) answer(bought);
    }
}
