namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    /// <summary>
    /// Platform-specific banner implementation; one of the CreateBannerView overloads is expected
    /// before LoadAd or Show.
    /// </summary>
    public interface IBannerClient
    {
        // Occurs when an ad has finished loading.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad is opening the user initiated action.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs if the app becomes inactive due to user clicking an ad
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when the view is destroyed and the ad is closed
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an instance of BannerView.
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        // Creates an instance of BannerView.
        void CreateBannerView(
            string adUnitId,
            AdSize adSize,
            int x,
            int y);

        // Loads the ad for this BannerView.
        void LoadAd(AdRequest request);

        // Controls whether the BannerView is displayed.
        void ShowBannerView();

        // Controls whether the BannerView is hidden from view.
        void HideBannerView();

        // Destroys the BannerView.
        void DestroyBannerView();
    }
}
