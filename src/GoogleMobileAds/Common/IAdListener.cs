namespace GoogleMobileAds.Common
{
    // Summary:
    //     Listener for ad events.
    internal interface IAdListener
    {
        // Summary:
        //     Called when an ad was successfully received.
        void FireAdLoaded();
        //
        // Summary:
        //     Called when an ad has failed to load. This is invoked with the ad's error message.
        //
        // Parameters:
        //   message:
        //     Error message.
        void FireAdFailedToLoad(string message);
        //
        // Summary:
        //     Called when an ad has been shown full screen (only for interstitials).
        void FireAdOpened();
        //
        // Summary:
        //     Called when an ad is becoming full screen (only for interstitials).
        void FireAdClosing();
        //
        // Summary:
        //     Called when an ad has closed (only for interstitials).
        void FireAdClosed();
        //
        // Summary:
        //     Called when an ad action has caused the user to leave the application.
        void FireAdLeftApplication();
    }
}
