/*
 * Runs the example program with a prefs file and typed lines, then reads the printed screens to
 * check the home panel: saved values, start, the settings list, the music and sound switches, and
 * the banner.
 */
using Xunit;

public class HomePanelTests
{
    [Fact]
    public void ShowsTheSavedValuesAndStartGoesToGaming()
    {
        // The saved level, max score and coins appear as the panel's labels.
        string[][] s = Game.Run(Game.NewPrefs("{\"CurrentLevel\":3,\"MaxScore\":120,\"TotalCoins\":45}"), null, "tap InitPanel/startBtn");
        Assert.Contains("== Init", s[0]);
        Assert.Contains("InitPanel/level \"LEVEL 3\"", s[0]);
        Assert.Contains("InitPanel/maxScore \"120\"", s[0]);
        Assert.Contains("InitPanel/coins \"45\"", s[0]);
        Assert.Contains("== Gaming", s[1]);
        Assert.DoesNotContain("InitPanel", s[1]);
    }

    [Fact]
    public void SettingsShowsAndHidesTheList()
    {
        string[][] s = Game.Run(Game.NewPrefs(), null, "tap InitPanel/settingBtn", "tap InitPanel/settingBtn");
        Assert.DoesNotContain("InitPanel/list/star", s[0]);
        Assert.Contains("InitPanel/list/star", s[1]);
        Assert.DoesNotContain("InitPanel/list", s[2]);
    }

    [Fact]
    public void MusicAndSoundSwitchOffAndStayOffInTheNextRun()
    {
        // The same prefs file serves both runs, so the switches set in the first run must hold in
        // the second.
        string prefs = Game.NewPrefs();
        string[][] s = Game.Run(prefs, null, "tap InitPanel/settingBtn", "tap InitPanel/list/music", "tap InitPanel/list/sound", "tap InitPanel/settingBtn");
        Assert.Contains("sound: play bgm (loop)", s[0]);
        Assert.Contains("sound: stop bgm", s[2]);
        Assert.Contains("InitPanel/list/music/Image", s[2]);
        Assert.Contains("InitPanel/list/sound/Image", s[3]);
        // With sound off, neither tapping sound nor closing the list plays the button sound.
        Assert.DoesNotContain("sound: play button", s[3]);
        Assert.DoesNotContain("sound: play button", s[4]);

        // In the second run bgm does not start and sound is still off; tapping music turns bgm
        // back on and removes its Image.
        s = Game.Run(prefs, null, "tap InitPanel/settingBtn", "tap InitPanel/list/music");
        Assert.DoesNotContain("sound: play bgm (loop)", s[0]);
        Assert.Contains("InitPanel/list/sound/Image", s[1]);
        Assert.Contains("sound: play bgm (loop)", s[2]);
        Assert.DoesNotContain("InitPanel/list/music/Image", s[2]);
    }

    [Fact]
    public void BannerIsHiddenAwayFromTheHomePanelAndShownOnIt()
    {
        string[][] s = Game.Run(Game.NewPrefs(), null, "tap InitPanel/startBtn", "lose 1 1", "tap EndPanel/homeBtn");
        Assert.Contains("banner: hidden", s[1]);
        Assert.Contains("banner: shown", s[3]);
    }
}
