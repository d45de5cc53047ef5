// Stand-in for the Google Mobile Ads RewardBasedVideoAd (see StandInAd): a shown video opens,
// starts, rewards unless StandInAd.Skip is on, and closes.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : StandInAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        public void Show()
        {
            Action started = () => Raise(OnAdStarted, EventArgs.Empty);
            Action rewarded = () => Raise(OnAdRewarded, new Reward { Type = "reward", Amount = 1 });
            if (Skip)
            {
                Play(started);
            }
            else
            {
                Play(started, rewarded);
            }
        }
    }
}
