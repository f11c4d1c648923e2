// Stands in for the PRIDALIN ad network's interstitial service.
using UnityEngine;

namespace PRIDALIN.Ads
{
    public class PRIDALINAdmanager
    {
        public static readonly PRIDALINAdmanager Instance = new PRIDALINAdmanager();

        public void ShowInterstitial()
        {
            Debug.Log("PRIDALINAdmanager: interstitial asked");
        }
    }
}
