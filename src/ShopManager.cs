/*
 * Buys a product from the billing service and grants it only when it is paid: a dollar pack adds
 * to the balance, and the last identifier turns on unlimited coins. Each grant saves to
 * PlayerPrefs and refreshes the menu's dollar display.
 */
using UnityEngine;

/// <summary>
/// Sells the store's products through the billing service; a product is granted only once paid.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static string[] ProductIdentifierList =
    {
        "dollars_5000", "dollars_15000", "dollars_40000", "dollars_100000", "dollars_250000", "dollars_1000000", "unlimited_coins"
    };
    static int[] PackDollars = { 5000, 15000, 40000, 100000, 250000, 1000000 };
    /// <summary>
    /// The index of unlimited_coins in ProductIdentifierList; indexes 0 to 5 line up with
    /// PackDollars.
    /// </summary>
    const int UnlimitedCoins = 6;

    public void PurchaseProduct(string id)
    {
        if (Billing.Purchase(id))
            Grant(System.Array.IndexOf(ProductIdentifierList, id));
    }

    public void RestorePurchases()
    {
        if (System.Array.IndexOf(Billing.RestorePurchases(), ProductIdentifierList[UnlimitedCoins]) >= 0)
            Grant(UnlimitedCoins);
    }

    void Grant(int product)
    {
        if (product == UnlimitedCoins)
            Constants.hasUnlimitedCoins = true;
        else
            Constants.Dollars += PackDollars[product];
        Constants.SaveDollarData();
        GameObject.Find("Main Camera").GetComponent<SetupMenu>().RefreshDollarMesh();
    }
}
