/*
 * Drives the story pages through the running game: each test boots, opens the story page by the
 * start and story buttons, and marks whole episodes complete by saving every child map's number.
 * It then checks episode texts, the rewarded ad and its saved flag, the epilogue's texts and back
 * paths, and the lock on the last episode. Save data written by CompleteEpisode shows only after a
 * boot or after the story page is opened again.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Picross;
using Scenes;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    private static void OpenStory()
    {
        Click("StartButton");
        Click("StoryButton");
        WaitScene("PageStory");
    }

    /// <summary>
    /// Walks map indices from `from` to side * side - 1, taking column i % side and row i / side;
    /// with side 4, i = 5 gives map (1, 1). A `from` of 1 skips only map (0, 0).
    /// </summary>
    private static void CompleteEpisode(int episode, int from = 0)
    {
        BigMapData data = BigMapMgr.Instance.BigMapDatas[episode];
        int side = data.MAX_CHILD_COUNT;
        for (int i = from; i < side * side; i++)
        {
            MapMgr.Instance.SaveCompleteData(data.GetMapData(i % side, i / side).NUMBER);
        }
    }

    [Fact]
    public void EpisodesTurnOpenTheirMapsAndRewardTheFinishedOnes()
    {
        BootAtPage1();
        OpenStory();
        Assert.Subset(Game.Texts().ToHashSet(), new[] { "EPISODE_01", "1/20", "A Rainy Day" }.ToHashSet());
        Click("ColorToggle");
        Assert.False(Shown("EpilogueButton"));
        SwipeBy(-600);
        Assert.Contains("EPISODE_02", Game.Texts());
        SwipeBy(600);
        Click("StoryStage(Clone)");
        Assert.Equal("Play", Engine.SceneName);
        CompleteEpisode(0);
        Boot();
        OpenStory();
        Assert.Contains(Game.Texts(), t => t.StartsWith("A sudden rain"));
        Click("ColorToggle");
        Click("RewardButton");
        Assert.Equal("PageEpliogue", Engine.SceneName);
        // One reward press shows the rewarded ad once and stores 1 under episode_reward0, the key
        // for episode index 0.
        Assert.Equal(1, RewardedAd.ShowCount);
        Assert.Equal(1, PlayerPrefs.GetInt("episode_reward0"));
        Back();
        Assert.False(Shown("RewardButton"));
        Click("BackButton");
        Assert.Equal("Page2", Engine.SceneName);
    }

    [Fact]
    public void EpilogueShowsItsTextsAndGoesBack()
    {
        BootAtPage1();
        CompleteEpisode(0);
        // Sets the same flag the reward button stores in the first test, so the epilogue opens
        // without the ad.
        PlayerPrefs.SetInt("episode_reward0", 1);
        OpenStory();
        Click("ColorToggle");
        Click("EpilogueButton");
        Assert.Equal(new[] { "Hana drank the cocoa slowly while the rain tapped on the glass. When she left, the bell over the door rang softly behind her.", "Some days begin with a sudden rain." }, Game.Texts());
        Back();
        Assert.Equal("PageStory", Engine.SceneName);
        Click("EpilogueButton");
        Click("BackButton");
        Assert.Equal("PageStory", Engine.SceneName);
    }

    [Fact]
    public void EpisodeCompletesOnlyWithAllItsMapsAndUnlocksTheLastOne()
    {
        BootAtPage1();
        for (int episode = 0; episode < 19; episode++)
        {
            // Episode 18 starts at 1, leaving one map unsolved, so after 19 swipes EPISODE_20
            // shows the lock text; completing it and reopening the page removes the notice.
            CompleteEpisode(episode, episode == 18 ? 1 : 0);
        }
        OpenStory();
        for (int page = 1; page < 20; page++)
        {
            SwipeBy(-600);
        }
        Assert.Contains("EPISODE_20", Game.Texts());
        Assert.Contains("All stages must be cleared\nbefore the lock can be released.", Game.Texts());
        CompleteEpisode(18);
        Back();
        Click("StoryButton");
        WaitScene("PageStory");
        Assert.False(Shown("LackLastStage"));
    }
}
