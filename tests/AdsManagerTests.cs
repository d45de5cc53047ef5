using System;
using System.IO;
using System.Linq;
using CommonCode;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsManagerTests
{
    private readonly AdsManager ads = AdsManager.instance;

    private static void Frames(float seconds)
    {
        // Rounding makes a length such as 0.1f give exactly one frame even when seconds * 10 lands
        // a hair off a whole number.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
        {
            Host.RunFrame(0.1f);
        }
    }

    [Fact]
    public void InterstitialLoadsShowsOnceAndIsRetriedAfterAFailedLoad()
    {
        int finished = 0;
        ads.addInterstitialId("inter");
        Assert.False(ads.isInterstitialValid("inter"));
        Frames(0.1f);
        Assert.True(ads.isInterstitialValid("inter"));
        Assert.False(ads.isInterstitialValid("unknown"));
        ads.interstitialAds("inter", () => finished++);
        Frames(1f);
        Assert.Equal(1, finished);
        // After a showing, the next interstitial has already loaded within that second of frames.
        Assert.True(ads.isInterstitialValid("inter"));
        // An id never added shows nothing, so the count stays 1.
        ads.interstitialAds("unknown", () => finished++);
        Frames(1f);
        Assert.Equal(1, finished);

        StandInAd.NoFill = true;
        ads.addInterstitialId("retry");
        Frames(0.1f);
        StandInAd.NoFill = false;
        Frames(5.8f);
        Assert.False(ads.isInterstitialValid("retry"));
        Frames(0.4f);
        Assert.True(ads.isInterstitialValid("retry"));
    }

    [Fact]
    public void RewardedVideoFinishesOrFailsOnceAndLoadsTheNext()
    {
        int finished = 0;
        int failed = 0;
        ads.addRewardedVideoId("reward");
        Frames(0.1f);
        Assert.True(ads.isRewardedVideoValid("reward"));
        ads.rewardedVideo("reward", () => finished++, () => failed++);
        Frames(2f);
        Assert.Equal((1, 0), (finished, failed));
        Assert.True(ads.isRewardedVideoValid("reward"));

        // The skipped ad calls only the failed callback, and with NoFill the load that follows it
        // fails; the retry is not valid 3 s after the flags clear but is 2 s later.
        StandInAd.Skip = true;
        StandInAd.NoFill = true;
        ads.rewardedVideo("reward", () => finished++, () => failed++);
        Frames(2f);
        StandInAd.Skip = false;
        StandInAd.NoFill = false;
        Assert.Equal((1, 1), (finished, failed));
        Frames(3f);
        Assert.False(ads.isRewardedVideoValid("reward"));
        Frames(2f);
        Assert.True(ads.isRewardedVideoValid("reward"));
    }

    [Fact]
    public void BannerFollowsVisibilityOnceLoadedAndIsRetriedAfterAFailedLoad()
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // Keeps the captured lines that start with banner:, in the order printed.
        string[] Banner() => log.ToString().Split('\n').Where(l => l.StartsWith("banner:")).ToArray();
        try
        {
            ads.setBannerVisiable(true);
            ads.initBanner("banner");
            Assert.False(ads.isBannerValid());
            Frames(0.1f);
            Assert.True(ads.isBannerValid());
            ads.setBannerVisiable(true);
            ads.setBannerVisiable(false);
            Assert.Equal(new[] { "banner: hidden", "banner: shown", "banner: hidden" }, Banner());

            StandInAd.NoFill = true;
            ads.initBanner("retry");
            Frames(0.1f);
            StandInAd.NoFill = false;
            Frames(5.8f);
            Assert.Equal(3, Banner().Length);
            Frames(0.4f);
            Assert.Equal(4, Banner().Length);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
