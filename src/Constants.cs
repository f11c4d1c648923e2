/*
 * Keeps the player's dollar balance and unlimited-coins flag, read from and written to
 * PlayerPrefs, along with shared links to the weapon inventory and the mission screen.
 */
using UnityEngine;

public static class Constants
{
    public static int Dollars;
    public static bool hasUnlimitedCoins;
    public static WeopenInventory plrWpnInvntry;
    public static InnerScreen_MissionDone innrMsnCmptFld;

    public static void LoadPreviousDollars()
    {
        // A missing key reads as 0, so a first run starts with no dollars and no unlimited coins.
        Dollars = PlayerPrefs.GetInt("DOLLARS");
        hasUnlimitedCoins = PlayerPrefs.GetInt("UNLIMITED_COINS") == 1;
    }

    public static void SaveDollarData()
    {
        PlayerPrefs.SetInt("DOLLARS", Dollars);
        PlayerPrefs.SetInt("UNLIMITED_COINS", hasUnlimitedCoins ? 1 : 0);
        PlayerPrefs.Save();
    }
}
