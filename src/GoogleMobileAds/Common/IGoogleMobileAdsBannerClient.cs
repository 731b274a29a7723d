using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Summary:
    //     Invokes the native code for GoogleMobileAdsBanner.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Summary:
        //     Called when the banner ad is created.
        //
        // Parameters:
        //   adUnitId:
        //     The ad unit ID.
        //
        //   adSize:
        //     The ad size.
        //
        //   position:
        //     The ad position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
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
        //     Displays the banner view.
        void ShowBannerView();
        //
        // Summary:
        //     Hides the banner view.
        void HideBannerView();
        //
        // Summary:
        //     Destroys the banner view.
        void DestroyBannerView();
    }
}
