// Stand-in for the Google Mobile Ads entry point.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds initialized " + appId);
        }
    }
}
