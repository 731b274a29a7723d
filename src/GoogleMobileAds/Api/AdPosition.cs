namespace GoogleMobileAds.Api
{
    // Summary:
    //     Represents positions of an adview.
    public enum AdPosition
    {
        //
        // Summary:
        //     Specifies that the ad was positioned at the top of the screen.
        Top = 0,
        //
        // Summary:
        //     Specifies that the ad was positioned at the bottom of the screen.
        Bottom = 1
    }
}
