// Stand-in for the Google Mobile Ads AdPosition.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
