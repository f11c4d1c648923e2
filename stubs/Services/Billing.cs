// Stands in for the app store's in-app billing service.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
    /// <summary>Set only by tests: purchases are then answered as paid.</summary>
    public static bool TestPaid;
    public static List<string> PaidProducts = new List<string>();

    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: purchase " + productId + (TestPaid ? " paid" : " not paid"));
        if (TestPaid)
            PaidProducts.Add(productId);
        return TestPaid;
    }

    public static string[] RestorePurchases()
    {
        Debug.Log("Billing: restore, " + PaidProducts.Count + " earlier purchases");
        return PaidProducts.ToArray();
    }
}
