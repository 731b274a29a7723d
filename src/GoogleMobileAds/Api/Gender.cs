namespace GoogleMobileAds.Api
{
    // Summary:
    //     Specifies a user's gender.
    public enum Gender
    {
        //
        // Summary:
        //     Unknown.
        Unknown = 0,
        //
        // Summary:
        //     Male.
        Male = 1,
        //
        // Summary:
        //     Female.
        Female = 2
    }
}
