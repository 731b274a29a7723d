// Stand-in for the ads plugin, which is not part of this project: the client interfaces name this
// type and nothing calls a member of it.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
