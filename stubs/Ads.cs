// Stand-in for the ad services: the Google Mobile Ads types that the game's interfaces name, the
// ad manager the game calls (GoogleAdMobManager) and the outside SDK's entry (YManager). No ad can
// be shown here, so a rewarded video never completes and grants nothing.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}

public class GoogleAdMobManager : MonoBehaviour
{
    private static GoogleAdMobManager instance;

    public bool bannerShown;

    public static GoogleAdMobManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void BannerShow()
    {
        bannerShown = true;
    }

    public void BannerHide()
    {
        bannerShown = false;
    }

    public void ShowRewardedVideoAd(string kind)
    {
        Debug.Log("ads: no ad can be shown here, nothing is granted for " + kind);
    }
}

public static class YManager
{
    public static void Create()
    {
        Debug.Log("YManager: the outside SDK is not here; nothing is started");
    }
}
