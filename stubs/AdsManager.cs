// Stand-in for the ad service, not rebuilt: it keeps whether the banner shows, counts the
// interstitials and logs each call. No ad is shown.
using UnityEngine;

public class AdsManager
{
    static AdsManager shared;
    public bool bannerShown;
    public int interstitials;

    public static AdsManager SharedObject() => shared ??= new AdsManager();

    public void ShowBanner()
    {
        bannerShown = true;
        Debug.Log("[ads] ShowBanner");
    }

    public void HideBanner()
    {
        bannerShown = false;
        Debug.Log("[ads] HideBanner");
    }

    public void ShowInterstitialAd()
    {
        interstitials++;
        Debug.Log("[ads] ShowInterstitialAd");
    }
}
