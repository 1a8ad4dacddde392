/*
 * Boots on this test's own save and clicks, swipes and waits through the title, intro, mode and
 * list scenes, checking scenes, texts, music, ads and stored settings. Each Boot or BootAtPage1
 * starts a new run on the same save folder, so completions and preferences written before a reboot
 * are read after it.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Picross;
using Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Walks intro pages 1 to 3. After each NextButton the next page must appear while the cover is
    /// fully opaque and the old page is already gone, so the swap happens under the fade. The cover
    /// is looked up once and reused.
    /// </summary>
    private static void StepIntroPages()
    {
        Image cover = Engine.Find("FadeImage", true).GetComponent<Image>();
        for (int page = 1; page <= 3; page++)
        {
            Click("NextButton" + page);
            RunUntil(() => Shown("IntroPage" + (page + 1)));
            Assert.True(Shown("FadeImage") && cover.color.a == 1);
            Assert.False(Shown("IntroPage" + page));
            Seconds(0.5f);
        }
    }

    [Fact]
    public void IntroStepsPagesUnderTheFadeAndLeadsToHowToOnFirstPlay()
    {
        Boot();
        Frames(1);
        Assert.Contains("Unlock the puzzle\n and connect the two", Game.Texts());
        StepIntroPages();
        Assert.False(Shown("SkipButton"));
        // After the pages, the scroll hint stays hidden for 4.4 s and shows by 4.6 s, and
        // FadeImage must be gone by then.
        Seconds(4.4f);
        Assert.False(Shown("ScrollDownPlease") || Shown("FadeImage"));
        Seconds(0.2f);
        Assert.True(Shown("ScrollDownPlease"));
        // The stub scrollbar starts at 1, so setting 0.5 is a change and raises onValueChanged,
        // which must hide the hint and leave only sections 1 to 3 visible.
        Engine.Find("Scrollbar").GetComponent<Scrollbar>().value = 0.5f;
        Frames(2);
        Assert.False(Shown("ScrollDownPlease"));
        Assert.Equal(new[] { true, true, true, false, false }, new[] { 1, 2, 3, 4, 5 }.Select(i => Engine.Find("Section" + i).GetComponent<Image>().color.a > 0));
        Click("NextButton4");
        WaitScene("HowTo");
    }

    [Fact]
    public void IntroAfterFirstPlayIsInTheSystemLanguageAndSkippable()
    {
        // The UI culture belongs to the current thread and is restored in finally, so a failure
        // here cannot leave later tests reading Japanese texts.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        try
        {
            BootAtPage1();
            Click("IntroButton");
            Frames(1);
            Assert.Contains("パズルを解いて、\n二人に続いてください", Game.Texts());
            StepIntroPages();
            // Scrolling before the hint's delay runs out keeps the hint from ever showing.
            Engine.Find("Scrollbar").GetComponent<Scrollbar>().value = 0.9f;
            Seconds(5.5f);
            Assert.False(Shown("ScrollDownPlease"));
            Click("SkipButton");
            WaitScene("Page1");
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void EachSceneHasItsMusicAndTheSettingsMuteSound()
    {
        BootAtPage1();
        AudioSource[] sources = SoundMgr.Instance.gameObject.GetComponents<AudioSource>();
        Assert.Equal("lovely-waltz", SoundMgr.Instance.GetPlayingBgmName());
        Click("ReviewButton");
        Assert.Contains(sources, s => s.isPlaying && s.clip.name == "basic_button");
        Click("IntroButton");
        Assert.Equal("english-garden", SoundMgr.Instance.GetPlayingBgmName());
        StepIntroPages();
        Click("SkipButton");
        WaitScene("Page1");
        Frames(1);
        Assert.Equal("lovely-waltz", SoundMgr.Instance.GetPlayingBgmName());
        Click("StartButton");
        Click("StoryButton");
        WaitScene("PageStory");
        Seconds(1);
        Assert.Equal("waitingfortomorrow", SoundMgr.Instance.GetPlayingBgmName());
        Click("SettingButton");
        Click("BgmToggle");
        Click("SoundToggle");
        Assert.All(sources, s => Assert.Equal(0, s.volume));
        // Each key defaults to 1, so the sum is 0 only when both were stored as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("UseBgm", 1) + PlayerPrefs.GetInt("UseSound", 1));
    }

    [Fact]
    public void MainMenuOpensStoreAchievementsScenesAndQuits()
    {
        BootAtPage1();
        Click("ReviewButton");
        Click("AchievementButton");
        Assert.StartsWith("market://details?id=", Assert.Single(Engine.OpenedUrls));
        Assert.Equal(1, PlayGamesPlatform.AchievementsUIShowCount);
        Back();
        Click("ExitButton");
        Assert.True(Engine.QuitRequested);
        // Each button leaves Page1, so every case reboots first. The scene is checked right after
        // the single frame Click runs, so these scene changes need no wait.
        foreach ((string button, string scene) in new[] { ("StartButton", "Page2"), ("HowToButton", "HowTo"), ("IntroButton", "Intro") })
        {
            BootAtPage1();
            Click(button);
            Assert.Equal(scene, Engine.SceneName);
        }
    }

    [Fact]
    public void ModeChoiceOpensListsAfterTheEffectAndGoesBack()
    {
        BootAtPage1();
        Click("StartButton");
        Click("BackButton");
        Assert.Equal("Page1", Engine.SceneName);
        Click("StartButton");
        Back();
        Assert.Equal("Page1", Engine.SceneName);
        Click("StartButton");
        Click("StoryButton");
        WaitScene("PageStory");
        Back();
        Click("ItemButton");
        // The item button first plays Effect, and Page2 stays loaded for at least 0.2 s before
        // PageItem.
        Assert.True(Shown("Effect"));
        Seconds(0.2f);
        Assert.Equal("Page2", Engine.SceneName);
        WaitScene("PageItem");
    }

    [Fact]
    public void BannerShowsOnModeChoiceOnly()
    {
        BootAtPage1();
        Click("StartButton");
        Assert.True(BannerView.IsShown);
        Click("BackButton");
        Frames(1);
        Assert.False(BannerView.IsShown);
    }

    [Fact]
    public void StageListShowsProgressCafeAchievementsAndKeepsItsPage()
    {
        BootAtPage1();
        Click("StartButton");
        Click("ItemButton");
        WaitScene("PageItem");
        Assert.Contains("0/18", Game.Texts());
        // The swipe turns to the second page before the reboot, and StageButton11 showing after it
        // proves the page was remembered.
        SwipeBy(-600);
        // By ItemMap's formula, indices 0 to MAX_COUNT - 1 are stage 1's maps, so stage 1 reads
        // 18/18 afterwards.
        for (int map = 0; map < NormalMapStage.MAX_COUNT; map++)
        {
            MapMgr.Instance.SaveCompleteData(map);
        }
        Boot();
        Click("StartButton");
        Click("ItemButton");
        WaitScene("PageItem");
        Assert.True(Shown("StageButton11"));
        SwipeBy(600);
        Assert.Contains("18/18", Game.Texts());
        Assert.True(Shown("StageImage1"));
        Assert.Equal(new[] { GPGSIds.achievement_i_added_an_interior }, File.ReadAllLines(Path.Combine(DataPath, PlayGamesPlatform.ACHIEVEMENTS_FILE)));
        Click("StageButton1");
        Assert.Equal("PageItem2", Engine.SceneName);
        Click("BackButton");
        Assert.Equal("PageItem", Engine.SceneName);
        Back();
        Assert.Equal("Page2", Engine.SceneName);
    }

    [Fact]
    public void MapListShowsSizesSaveMarksAndSolvedPictures()
    {
        BootAtPage1();
        // Map 1 is a full 5 × 5 picture, so dragging across each row fills every cell and solves
        // it.
        OpenItemMap(1, "#####", "#####", "#####", "#####", "#####");
        for (int row = 0; row < 5; row++)
        {
            DragCells(0, row, 4, row);
        }
        WaitScene("Complete");
        RunUntil(() => Shown("ListButton"));
        Click("ListButton");
        Frames(1);
        Assert.Contains("Red Cup", Game.Texts());
        Assert.True(Shown("HeartPaticle(Clone)"));
        // After one cell of map 2 is marked and Play is left with Back, its list entry must show
        // the SaveMark sprite.
        Assets.Paint(ItemMap(1, 2), "##");
        Click("Map2");
        Assert.Equal("Play", Engine.SceneName);
        Frames(2);
        DragCells(0, 0, 0, 0);
        Back();
        Click("ListButton");
        WaitScene("PageItem2");
        Frames(1);
        Assert.Equal("SaveMark", Engine.Find("Map2").transform.Find("MapImage").GetComponent<Image>().sprite.texture.name);
        // 15 X 15 is the size label of map 3, the third size in OpenItemMap's list.
        Assert.Contains("15 X 15", Game.Texts());
        Back();
        Assert.Equal("PageItem", Engine.SceneName);
    }

    [Fact]
    public void PageSwipesStopAtTheFirstAndLastPage()
    {
        BootAtPage1();
        Click("StartButton");
        Click("ItemButton");
        WaitScene("PageItem");
        // A right swipe on the first page and a 150-pixel left swipe both leave the list on page
        // 0.
        SwipeBy(600);
        SwipeBy(-150);
        Assert.True(Shown("StageButton1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ItemPage"));
        SwipeBy(-600);
        // Two full left swipes stop on page 1, the last page, and store it in ItemPage.
        SwipeBy(-600);
        Assert.True(Shown("StageButton11"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemPage"));
    }

    [Fact]
    public void BackKeyClosesTheTopPopUpFirst()
    {
        BootAtPage1();
        // Back on Page1 opens the exit pop-up. The settings pop-up opened over it is closed by the
        // next Back, then the exit pop-up, and a further Back opens it again.
        Back();
        Click("SettingButton");
        Back();
        Assert.False(Shown("SettingPopUpPanel"));
        Assert.True(Shown("ExitPopUpPanel"));
        Back();
        Assert.False(Shown("ExitPopUpPanel"));
        Back();
        Assert.True(Shown("ExitPopUpPanel"));
    }
}
