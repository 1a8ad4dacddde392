/*
 * Boots the game on this test's own save folder and checks the loading sequence and how map
 * completions merge with the cloud save file. That file is read as a bit set, one bit per map
 * index, with the lowest bit of byte 0 first, so editing its bytes and rebooting fakes completions
 * that exist only in the cloud.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using Picross;
using Scenes;
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
    [Fact]
    public void StartLoadsTheManagersAfterTheLoadingAnimationAndSignIn()
    {
        Game.Start(DataPath);
        Seconds(1.9f);
        Assert.Equal("Loading", Engine.SceneName);
        WaitScene("MgrLoading");
        Assert.True(PlayGamesPlatform.IsAuthenticated);
        Assert.Equal("lovely-waltz", SoundMgr.Instance.GetPlayingBgmName());
        Assert.Equal(20, NormalMapMgr.Instance.MaxStage);
        Assert.Equal(360 + BigMapMgr.Instance.BigMapDatas.Sum(e => e.MAX_CHILD_COUNT * e.MAX_CHILD_COUNT), MapMgr.Instance.list_MapInfo.Count);
        WaitScene("Intro");
        SettingMgr.Instance.SetNotFirstPlay();
        Boot();
        Assert.Equal("Page1", Engine.SceneName);
    }

    [Fact]
    public void CompletionsGoToTheCloudAndComeBackMerged()
    {
        BootAtPage1();
        MapMgr.Instance.SaveCompleteData(0);
        string cloud = Path.Combine(DataPath, PlayGamesPlatform.SAVED_GAME_FILE);
        byte[] bits = File.ReadAllBytes(cloud);
        Assert.Equal(1, bits[0]);
        // Byte 0 becomes 2, which clears map 0 and sets map 1 in the cloud only, so the merged
        // count of 2 is local map 0 plus cloud map 1.
        bits[0] = 2;
        File.WriteAllBytes(cloud, bits);
        Boot();
        Assert.Equal(2, MapMgr.Instance.CompleteCount);
        Click("StartButton");
        Click("ItemButton");
        WaitScene("PageItem");
        Click("StageButton1");
        Frames(1);
        Assert.Subset(Game.Texts().ToHashSet(), new[] { "Red Cup", "Red Mug" }.ToHashSet());
    }

    [Fact]
    public void CloudMergeCountsEachMapOnceAndUploadsTheUnion()
    {
        BootAtPage1();
        MapMgr.Instance.SaveCompleteData(0);
        string cloud = Path.Combine(DataPath, PlayGamesPlatform.SAVED_GAME_FILE);
        byte[] bits = File.ReadAllBytes(cloud);
        // A value of 1 in byte 2 marks map 16 in the cloud, while byte 0 still marks map 0, which
        // must be counted once, giving 2.
        bits[2] = 1;
        File.WriteAllBytes(cloud, bits);
        Boot();
        Assert.Equal(2, MapMgr.Instance.CompleteCount);
        MapMgr.Instance.SaveCompleteData(30);
        // Saving map 30 sets bit 6 of byte 3 (30 = 3 × 8 + 6), which is 64, and the upload keeps
        // the cloud's map 16 in byte 2.
        Assert.Equal(new byte[] { 1, 0, 1, 64 }, File.ReadAllBytes(cloud).Take(4));
        Assert.Equal(3, MapMgr.Instance.CompleteCount);
    }
}
