// Stand-in for the Google Mobile Ads InterstitialAd (see StandInAd).
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : StandInAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Play();
        }

        public void Destroy()
        {
        }
    }
}
