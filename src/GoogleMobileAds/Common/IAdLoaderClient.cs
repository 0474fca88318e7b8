namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    /// <summary>
    /// LoadAd returns nothing; the outcome arrives through one of the two events.
    /// </summary>
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Load the specified AdRequest.
        /// </summary>
        /// <param name="request">The AdRequest to use.</param>
        void LoadAd(AdRequest request);
    }
}
