// Stands in for the PRIDALIN exit-popup service told when the home view shows and hides.
using UnityEngine;

public static class PRIDALINExitPopupInteraction
{
    public static void HomeViewStarted()
    {
        Debug.Log("PRIDALINExitPopupInteraction: home view started");
    }

    public static void HomeViewEnded()
    {
        Debug.Log("PRIDALINExitPopupInteraction: home view ended");
    }
}
