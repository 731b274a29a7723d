using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Summary:
    //     Invokes the native code for GoogleMobileAdsInterstitial.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Summary:
        //     Called when the interstitial ad is created.
        //
        // Parameters:
        //   adUnitId:
        //     The ad unit ID.
        void CreateInterstitialAd(string adUnitId);
        //
        // Summary:
        //     Loads the ad.
        //
        // Parameters:
        //   request:
        //     The ad request.
        void LoadAd(AdRequest request);
        //
        // Summary:
        //     Checks if the interstitial ad is loaded.
        //
        // Returns:
        //     True if the interstitial ad is laoded, false otherwise.
        bool IsLoaded();
        //
        // Summary:
        //     Show the interstitial ad.
        void ShowInterstitial();
        //
        // Summary:
        //     Destroys the interstitial ad view.
        void DestroyInterstitial();
    }
}
