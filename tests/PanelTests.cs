/*
 * Runs the example program for the other panels: the watch-video countdown, the rating panel, the
 * end panel after a loss, a win at level 3, and the shop. ADS_NO_FILL in the environment leads to
 * the no-ad message and ADS_SKIP to a closed video; s[k] is the screen printed after the k-th
 * typed line.
 */
using System.IO;
using System.Linq;
using Xunit;

public class PanelTests
{
    [Fact]
    public void WatchVideoStartsTheCountdown()
    {
        string[][] s = Game.Run(Game.NewPrefs(), null, "tap InitPanel/watchVideoBtn", "wait 1", "tap InitPanel/watchVideoBtn");
        Assert.DoesNotContain("InitPanel/watchVideoBtn/time \"\"", s[0]);
        // One second after the tap, the label holds a time beginning with 0 and containing a
        // colon.
        Assert.Contains(s[2], l => l.StartsWith("InitPanel/watchVideoBtn/time \"0") && l.Contains(":"));
        Assert.Contains("sound: play button", s[3]);
        // A second tap while counting down plays the button sound but opens no ad.
        Assert.DoesNotContain("AdsManager RewardBasedVideoAd.Instance.OnAdOpening", s[3]);
    }

    [Fact]
    public void WatchVideoWithoutAnAdOrSkippedStartsNoCountdown()
    {
        string[][] s = Game.Run(Game.NewPrefs(), "ADS_NO_FILL", "tap InitPanel/watchVideoBtn", "tap MsgPanel/okBtn");
        Assert.Contains("MsgPanel/content \"未请求到广告\"", s[1]);
        Assert.Contains("sound: play error", s[1]);
        Assert.DoesNotContain("MsgPanel", s[2]);

        s = Game.Run(Game.NewPrefs(), "ADS_SKIP", "tap InitPanel/watchVideoBtn", "wait 1");
        Assert.Contains("AdsManager RewardBasedVideoAd.Instance.OnAdClosed", s[1]);
        Assert.DoesNotContain(s[2], l => l.StartsWith("InitPanel/watchVideoBtn/time"));
    }

    [Fact]
    public void RatingPanelSavesTheChosenStars()
    {
        string prefs = Game.NewPrefs();
        string[][] s = Game.Run(prefs, null, "tap InitPanel/settingBtn", "tap InitPanel/list/star", "tap StarPanel/sureBtn", "tap StarPanel/starList/star3", "tap StarPanel/sureBtn");
        // Before a star is chosen, the sure button is printed as not tappable, and tapping it does
        // nothing.
        Assert.Contains("StarPanel/sureBtn (no tap)", s[2]);
        Assert.Contains("nothing to tap at StarPanel/sureBtn", s[3]);
        // Choosing star 3 shows star 3's icon and not star 4's.
        Assert.Contains("StarPanel/starList/star3/icon", s[4]);
        Assert.DoesNotContain("StarPanel/starList/star4/icon", s[4]);
        Assert.Contains("StarPanel/sureBtn", s[4]);
        Assert.DoesNotContain("StarPanel", s[5]);
        Assert.Contains("\"CurrentStar\":3", File.ReadAllText(prefs));
        Assert.Contains("\"Get34StarLevel\":1", File.ReadAllText(prefs));

        s = Game.Run(prefs, null, "tap InitPanel/settingBtn", "tap InitPanel/list/star", "tap StarPanel/starList/star5", "tap StarPanel/sureBtn", "tap InitPanel/list/star", "tap StarPanel/laterBtn");
        // Five stars sends the player to the store page; the star list can then be reopened and
        // closed with laterBtn.
        Assert.Contains("OpenURL market://details?id=com.example.foodgame", s[4]);
        Assert.Contains("\"CurrentStar\":5", File.ReadAllText(prefs));
        Assert.Contains("StarPanel", s[5]);
        Assert.DoesNotContain("StarPanel", s[6]);
    }

    [Fact]
    public void EndPanelAfterALoss()
    {
        // Each lose line gives a score and a coin count: lose 40 5 shows 5 coins on the end panel
        // and, back home, coins 5 and max score 40.
        string[][] s = Game.Run(Game.NewPrefs(), null, "tap InitPanel/startBtn", "lose 40 5", "tap EndPanel/homeBtn", "tap InitPanel/startBtn", "lose 30 2", "tap EndPanel/restartBtn", "lose 30 2", "tap EndPanel/video");
        Assert.Contains("== End", s[2]);
        Assert.Contains("EndPanel/coin \"5\"", s[2]);
        Assert.Contains("InitPanel/coins \"5\"", s[3]);
        Assert.Contains("InitPanel/maxScore \"40\"", s[3]);
        Assert.Contains("EndPanel/coin \"2\"", s[5]);
        Assert.Contains("== Gaming", s[6]);
        // Watching the video on the end panel returns to gaming with an extra life.
        Assert.Contains("== Gaming extra life", s[8]);

        // A skipped video leaves the end panel on screen; with no fill, the no-ad message shows
        // instead.
        s = Game.Run(Game.NewPrefs(), "ADS_SKIP", "tap InitPanel/startBtn", "lose 1 1", "tap EndPanel/video");
        Assert.Contains("== End", s[3]);
        s = Game.Run(Game.NewPrefs(), "ADS_NO_FILL", "tap InitPanel/startBtn", "lose 1 1", "tap EndPanel/video");
        Assert.Contains("MsgPanel/content \"未请求到广告\"", s[3]);
    }

    [Fact]
    public void AWinAtLevelThreeAsksForARating()
    {
        // Winning at level 3 raises it to 4 and opens the rating panel; the win at level 4 raises
        // it to 5 without the panel.
        string[][] s = Game.Run(Game.NewPrefs("{\"CurrentLevel\":3}"), null, "tap InitPanel/startBtn", "win 10 1", "tap StarPanel/laterBtn", "tap InitPanel/startBtn", "win 10 1");
        Assert.Contains("InitPanel/level \"LEVEL 4\"", s[2]);
        Assert.Contains("StarPanel", s[2]);
        Assert.Contains("InitPanel/level \"LEVEL 5\"", s[5]);
        Assert.DoesNotContain("StarPanel", s[5]);
    }

    [Fact]
    public void ShopListsFoodsAndAnimals()
    {
        const string food = "ShopPanel/foodView/Viewport/Content/template(Clone)";
        string[][] s = Game.Run(Game.NewPrefs("{\"TotalCoins\":45}"), null, "tap InitPanel/shopBtn", "tap ShopPanel/animalBtnTab", "tap ShopPanel/foodBtnTab", "tap ShopPanel/returnBtn", "tap InitPanel/shopBtn");
        Assert.Contains("ShopPanel/money/coinsNum \"45\"", s[1]);
        string[] icons = s[1].Where(l => l.StartsWith(food + "/icon")).ToArray();
        Assert.Equal(new[] { "[cheese]", "[pizza]", "[cake]", "[apple]", "[bread]" }, icons.Select(l => l.Split(' ')[1]));
        Assert.Equal(3, s[1].Count(l => l == food + "/lock"));
        Assert.Contains(food + "/price \"300\"", s[1]);
        Assert.Equal(3, s[2].Count(l => l == "ShopPanel/animalView/Viewport/Content/template(Clone)"));
        Assert.DoesNotContain(food, s[2]);
        Assert.Equal(5, s[3].Count(l => l == food));
        Assert.DoesNotContain("ShopPanel", s[4]);
        // Reopening the shop still gives five food rows, not ten, so rows are not added twice.
        Assert.Equal(5, s[5].Count(l => l == food));
    }
}
