/*
 * Contract for ad lifecycle notifications from loading through showing, closing, leaving the app
 * and rewarding. It declares an EventHandler<EventParamsAd> event for each stage. Each On method
 * takes a network number and an ad unit index.
 */
using System;

namespace CyraTo.Common
{
    public interface IAdUnitNotifier
    {
        event EventHandler<EventParamsAd> AdLoaded;

        event EventHandler<EventParamsAd> AdFailedToLoad;

        event EventHandler<EventParamsAd> AdShowing;

        event EventHandler<EventParamsAd> AdShowError;

        event EventHandler<EventParamsAd> AdClosed;

        event EventHandler<EventParamsAd> AdLeavingApp;

        event EventHandler<EventParamsAd> AdStarted;

        event EventHandler<EventParamsAd> AdRewarded;

        void OnAdLoaded(int _network, int _adUnitIndex);

        void OnAdFailedToLoad(int _network, int _adUnitIndex);

        void OnAdShowing(int _network, int _adUnitIndex);

        void OnAdShowError(int _network, int _adUnitIndex);

        void OnAdClosed(int _network, int _adUnitIndex);

        void OnAdLeavingApp(int _network, int _adUnitIndex);

        void OnAdStarted(int _network, int _adUnitIndex);

        /// <summary>
        /// The reward call also takes a key and a value string, which the other stage calls lack.
        /// </summary>
        void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob);

        /// <summary>
        /// Banner height has no event declared for it here.
        /// </summary>
        void OnBannerHeight(int _height);
    }
}
