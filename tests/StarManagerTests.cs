/*
 * Checks that StarManager and GuideManager values carry into a fresh instance through stored
 * prefs, and when the star panel may be shown. Because state lives in stored prefs and
 * GameManager.Instance, each test clears prefs first.
 */
using System;
using GameLogic;
using Guide;
using UnityEngine;
using Xunit;

public class StarManagerTests
{
    public StarManagerTests()
    {
        // xUnit builds a new class instance for each test, so this reset runs before every test.
        Game.FreshPrefs();
    }

    [Fact]
    public void ValuesLastToTheNextInit()
    {
        StarManager stars = new StarManager();
        stars.CurrentStar = 4;
        stars.Get34StarLevel = 6;
        stars.NeverShow = true;
        stars.IsTrigger3LevelStar = true;
        stars.LastShowPanelTime = 1234;
        // The second instance only sees the values after Init reads them back from storage.
        StarManager next = new StarManager();
        next.Init();
        Assert.Equal((4, 6, true, true, 1234L), (next.CurrentStar, next.Get34StarLevel, next.NeverShow, next.IsTrigger3LevelStar, next.LastShowPanelTime));
    }

    [Fact]
    public void LevelFourAsksOnceADayUntilTriggeredOrNeverShow()
    {
        GameManager.Instance.CurrentLevel = 4;
        StarManager stars = new StarManager();
        stars.LastShowPanelTime = DateTimeOffset.Now.AddMonths(-1).ToUnixTimeSeconds();
        Assert.True(stars.CanShowStarPanel());
        // A timestamp of now falls inside the once-a-day wait, while the month-old one above does
        // not.
        stars.LastShowPanelTime = Utils.TimeUtil.GetNowTimeStamp();
        Assert.False(stars.CanShowStarPanel());
        stars.LastShowPanelTime = 0;
        stars.IsTrigger3LevelStar = true;
        Assert.False(stars.CanShowStarPanel());
        GameManager.Instance.CurrentLevel = 5;
        stars.IsTrigger3LevelStar = false;
        // At level 5, with no 3/4-star level recorded, the panel stays hidden.
        Assert.False(stars.CanShowStarPanel());
        stars.Get34StarLevel = 5;
        stars.NeverShow = true;
        Assert.False(stars.CanShowStarPanel());
    }

    [Fact]
    public void AfterThreeOrFourStarsAsksEveryFifthLevel()
    {
        StarManager stars = new StarManager();
        stars.Get34StarLevel = 6;
        // With the 3/4-star level at 6, levels 11 and 16 are whole five-level steps and show the
        // panel, while 12 does not.
        GameManager.Instance.CurrentLevel = 11;
        Assert.True(stars.CanShowStarPanel());
        GameManager.Instance.CurrentLevel = 12;
        Assert.False(stars.CanShowStarPanel());
        GameManager.Instance.CurrentLevel = 16;
        Assert.True(stars.CanShowStarPanel());
    }

    [Fact]
    public void GuideIsSavedAndGivenOnlyAtLevelOne()
    {
        new GuideManager().HasGuide = true;
        GameManager.Instance.CurrentLevel = 1;
        GuideManager guide = new GuideManager();
        guide.Init();
        Assert.True(guide.HasGuide);
        GameManager.Instance.CurrentLevel = 2;
        // At level 2 Init hides the guide, yet the stored flag checked below is still 1.
        guide.Init();
        Assert.False(guide.HasGuide);
        Assert.Equal(1, PlayerPrefs.GetInt("HasGuide"));
    }
}
