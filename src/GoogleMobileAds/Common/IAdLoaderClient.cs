/*
 * Contract for a client that loads an ad from an AdRequest and reports, through events, either a
 * failure or a loaded custom native template ad.
 */
namespace GoogleMobileAds.Common
{
    using System;

    public interface IAdLoaderClient
    {
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>
            OnAdFailedToLoad;

        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
