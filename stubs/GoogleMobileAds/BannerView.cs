// Stand-in for the Google Mobile Ads BannerView (see StandInAd): Show and Hide print the banner's visibility.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView : StandInAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Debug.Log("banner: shown");
        }

        public void Hide()
        {
            Debug.Log("banner: hidden");
        }
    }
}
