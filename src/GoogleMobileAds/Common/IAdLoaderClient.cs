using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
/// <summary>
/// IAdLoaderClient interface.
/// </summary>
public interface IAdLoaderClient
{
    /// <summary>
    /// Occurs when a Custom Format ad is received.
    /// </summary>
    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// The event that gets raised when an ad fails to load.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    /// <summary>
    /// Makes a synchronous ad request to load a native ad.
    /// </summary>
    /// <param name="request">The request.</param>
    void LoadAd(AdRequest request);
}
}
