/*
 * Contract for an ad loader: LoadAd starts a request, and results come back through the failure or
 * custom-template-loaded events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Initiates a request for an ad.
        void LoadAd(AdRequest request);
    }
}
