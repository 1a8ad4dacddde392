using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GoogleMobileAds.Api;
using Picross;
using Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayJobTests : GameTest
{
    private static readonly string[] Heart = { ".#.#.", "#####", "##.##", ".###.", ".#.#." };

    // The tutorial steps its pages, masks block touches, each asked line turns the page and the picture ends at Complete.
    [Fact]
    public void TutorialTeachesAndEndsAtComplete()
    {
        BootAtPage1();
        Assets.Paint(Assets.HowToMap, new DataRect(0, 0, 5), Heart);
        Click("HowToButton");
        WaitScene("HowTo");
        Frames(2);
        Assert.Equal(5, Cells.Count);
        for (int page = 0; page < 3; page++)
        {
            Assert.Equal(HowToPage(page), Label("InfoText"));
            Click("NextButton");
        }
        DragCells(0, 0, 4, 0);
        Assert.Equal(".....", Cells[0]);
        DragCells(0, 1, 4, 1);
        Assert.Equal(HowToPage(4), Label("InfoText"));
        DragCells(1, 0, 1, 4);
        DragCells(3, 0, 3, 4);
        DragCells(0, 2, 0, 2);
        DragCells(4, 2, 4, 2);
        Assert.Equal(HowToPage(7), Label("InfoText"));
        DragCells(2, 3, 2, 3);
        WaitScene("Complete");
    }

    // CancelButton and Escape leave the tutorial for Page1.
    [Fact]
    public void TutorialCancelAndEscapeGoToPage1()
    {
        BootAtPage1();
        Click("HowToButton");
        WaitScene("HowTo");
        Click("CancelButton");
        WaitScene("Page1");
        Click("HowToButton");
        WaitScene("HowTo");
        Back();
        WaitScene("Page1");
    }

    // Clues come from the picture; straight (and axis-locked) drags fill or cross; solved lines are bracketed and crossed; the board resumes as left.
    [Fact]
    public void DragsMarkRunsAndTheBoardResumes()
    {
        BootAtPage1();
        OpenItemMap(1, "###..", "#...#", "#####", ".....", "..##.");
        Assert.Equal("3 | 1 1 | 1 1 1 | 1 1 | 2", Game.Board()[5]);
        DragCells(0, 0, 1, 2);
        DragCells(1, 0, 2, 0);
        Engine.PointerDown(Engine.Find("XButton"));
        DragCells(1, 1, 3, 1);
        string[] board = { "###xx  [3]", "#xxx.  1 1", "#....  5", "xxxxx  [0]", "x....  2", "[3] | 1 1 | 1 1 1 | 1 1 | 2" };
        Assert.Equal(board, Game.Board());
        Reopen(1);
        Assert.Equal(board, Game.Board());
    }

    // The finished picture records its completion locally and in the cloud save, then loads Complete.
    [Fact]
    public void FinishedPictureRecordsCompletion()
    {
        BootAtPage1();
        OpenItemMap(1, "#####");
        string cloud = Path.Combine(DataPath, "cloud_save.bin");
        Assert.False(File.Exists(cloud));
        DragCells(0, 0, 4, 0);
        WaitScene("Complete");
        Assert.True(new BitArray(ConvertUtill.StringToByte(PlayerPrefs.GetString("LocalCompleteData")))[0]);
        Assert.True(new BitArray(File.ReadAllBytes(cloud))[0]);
    }

    // The pad shows the cursor, wraps, repeats after 0.3 s then every 0.2 s, and held O fills the cells passed.
    [Fact]
    public void PadMovesTheCursorAndHeldOFills()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Assert.False(Shown("SelectedCellLine"));
        Tap("PadUp");
        Assert.True(Cursor == Cell(0, 0));
        Tap("PadUp");
        Assert.True(Cursor == Cell(0, 4));
        Tap("PadDown");
        Tap("PadDown");
        Press("OButton");
        Press("PadRight");
        Seconds(0.45f);
        Assert.True(Cursor == Cell(1, 1));
        Seconds(0.1f);
        Assert.True(Cursor == Cell(2, 1));
        Seconds(0.2f);
        Release("PadRight");
        Release("OButton");
        Assert.Equal("####.", Cells[1]);
    }

    // In one-hand mode the centre button marks the cell under the pad cursor.
    [Fact]
    public void OneHandModeMarksWithTheCentreButton()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Settings("OneHandeModeToggle");
        Tap("PadDown");
        Tap("PadDown");
        Tap("OButton");
        Assert.Equal(".....", Cells[1]);
        Tap("CenterButton");
        Assert.Equal("#....", Cells[1]);
    }

    // A two-finger spread zooms up to 2x, one finger pans within bounds, a pad press brings the board back.
    [Fact]
    public void SpreadZoomsPanStaysInBoundsAndThePadResets()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Transform mover = Engine.Find("MapMover").transform;
        Spread();
        Assert.Equal(2f, mover.localScale.x);
        for (int i = 0; i < 10; i++)
        {
            Engine.SetTouches(new Touch { position = new Vector2(540, 1080), deltaPosition = new Vector2(100, -100), phase = TouchPhase.Moved });
            Engine.Frame();
        }
        Assert.True(mover.localPosition == new Vector3(240, -240));
        Engine.SetTouches();
        Engine.Frame();
        Tap("PadLeft");
        Seconds(0.5f);
        Assert.Equal(1f, mover.localScale.x);
        Assert.True(mover.localPosition == Vector3.zero);
    }

    // A wrong fill is a red cross and costs a life; the last life fails and drops the save; the reward revives; replay and list work.
    [Fact]
    public void MistakesCostLivesFailAndRevive()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Back();
        Assert.True(Shown("ReplayButton"));
        Back();
        Assert.Equal(2, Lives);
        DragCells(0, 0, 0, 0);
        Assert.Equal("X....", Cells[0]);
        Assert.Equal(1, Lives);
        DragCells(2, 0, 2, 0);
        Assert.DoesNotContain("MapIdx=\"0\"", SaveFile);
        Click("RewardButton");
        Assert.Equal(1, Lives);
        Assert.False(Shown("RewardButton"));
        Assert.Contains("MapIdx=\"0\"", SaveFile);
        DragCells(4, 0, 4, 0);
        Click("FailReplayButton");
        Seconds(0.5f);
        Assert.Equal(".....", Cells[0]);
        Assert.Equal(2, Lives);
        DragCells(0, 0, 0, 0);
        DragCells(2, 0, 2, 0);
        Click("FailListButton");
        WaitScene("PageItem2");
    }

    // With auto check off the undo and redo buttons show, a stroke undone and redone comes back, and undo after a resume keeps the loaded cells.
    [Fact]
    public void UndoAndRedoAStroke()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Assert.False(Shown("UndoButton"));
        Settings("AutoCheckToggle");
        DragCells(0, 1, 4, 1);
        Click("UndoButton");
        Assert.Equal(".....", Cells[1]);
        Click("RedoButton");
        Assert.Equal("#####", Cells[1]);
        Reopen(1);
        DragCells(1, 0, 1, 0);
        Click("UndoButton");
        Assert.Equal(("#####", "....."), (Cells[1], Cells[0]));
    }

    // A hint fixes two cells of a 5x5 board, the count is kept in the save, and three hints use the button up.
    [Fact]
    public void HintsFixCellsAndAreCounted()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        Assert.Equal("3", Label("HintCount"));
        Click("HintButton");
        Assert.Equal(2, Filled);
        Reopen(1);
        Assert.Equal("2", Label("HintCount"));
        Assert.Equal(2, Filled);
        Click("HintButton");
        Click("HintButton");
        Assert.Equal(6, Filled);
        Assert.False(Game.Click("HintButton"));
    }

    // The settings closed in Play apply map colour, auto check, zoom and one-hand mode, and stay after a relaunch.
    [Fact]
    public void SettingsApplyOnCloseAndAreKept()
    {
        BootAtPage1();
        OpenItemMap(1, Heart);
        DragCells(0, 1, 0, 1);
        Assert.NotEqual(Color.gray, Pixel(0, 1));
        Settings("MapColorToggle");
        Assert.Equal(Color.gray, Pixel(0, 1));
        Settings("AutoCheckToggle", "AutoFillToggle", "BgmToggle", "SoundToggle", "ZoomToggle", "OneHandeModeToggle");
        Assert.False(Shown("Lives"));
        Assert.True(Shown("UndoButton"));
        Assert.True(Engine.Find("ModeChanger").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ModeChanger"));
        Spread();
        Assert.Equal(1f, Engine.Find("MapMover").transform.localScale.x);
        BootAtPage1();
        string[] toggles = { "AutoCheckToggle", "AutoFillToggle", "MapColorToggle", "BgmToggle", "SoundToggle", "ZoomToggle", "OneHandeModeToggle" };
        Assert.Equal(new[] { -30f, -30, -30, -30, -30, -30, 30 }, toggles.Select(t => Engine.Find(t, true).transform.Find("Knob").localPosition.x));
    }

    // Complete shows the picture, its name and the success sound, one interstitial per 30 s, and returns to the list.
    [Fact]
    public void CompleteShowsThePictureTheAdAndReturns()
    {
        BootAtPage1();
        OpenItemMap(1, "#####");
        DragCells(0, 0, 4, 0);
        WaitScene("Complete");
        Assert.Contains(Engine.Find("SoundMgr").GetComponents<AudioSource>(), s => s.isPlaying && s.clip?.name == "game_success");
        Assert.Equal(ItemMap(1, 1).NAME, Label("NameText"));
        Image picture = Engine.Find("CompleteMapImage").GetComponent<Image>();
        Assert.Same(ItemMap(1, 1).Sprite, picture.sprite);
        Seconds(2.4f);
        Assert.True(picture.color.a >= 1);
        Assert.False(Shown("ListButton"));
        Assert.Equal(0, InterstitialAd.ShowCount);
        Seconds(0.2f);
        Assert.Equal(1, InterstitialAd.ShowCount);
        Click("ListButton");
        WaitScene("PageItem2");
        SolveFromList(5);
        Seconds(3f);
        Assert.Equal(1, InterstitialAd.ShowCount);
        Back();
        WaitScene("PageItem2");
    }

    // With 30 % of maps done the review pop-up opens once, and its two yes steps open the store.
    [Fact]
    public void ReviewPopUpOpensOnceAndLeadsToTheStore()
    {
        BootAtPage1();
        for (int i = NormalMapStage.MAX_COUNT; MapMgr.Instance.CompleteCount < MapMgr.Instance.list_MapInfo.Count * 0.3f; i++)
        {
            MapMgr.Instance.SaveCompleteData(i);
        }
        OpenItemMap(1, "#####");
        DragCells(0, 0, 4, 0);
        WaitScene("Complete");
        Seconds(3f);
        Click("ReviewButton2");
        Click("ReviewButton2");
        Assert.StartsWith("market://", Assert.Single(Engine.OpenedUrls));
        Assert.False(Shown("ReviewButton2"));
        Click("ListButton");
        WaitScene("PageItem2");
        SolveFromList(5);
        Seconds(3f);
        Assert.False(Shown("ReviewButton2"));
    }

    private static string HowToPage(int page) => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Xml", "HowTo.xml"))
        .Root.Elements().ElementAt(page).Elements().ElementAt(SettingMgr.LANGUAGE).Value;

    private static string Label(string name) => Engine.Find(name).GetComponent<Text>().text;

    private string SaveFile => File.ReadAllText(Path.Combine(DataPath, "SaveData.xml"));

    private static int Filled => Cells.Sum(row => row.Count(c => c == '#'));

    private static Vector2 Cursor => (Vector2)Engine.Find("SelectedCellLine").transform.position + Vector2.one * 48;

    private static Color Pixel(int column, int row) => UnityEngine.Object.FindObjectOfType<MapRenderer>().GetComponent<Image>().sprite.texture.GetPixel(column, 4 - row);

    private static void Press(string name)
    {
        Engine.PointerDown(Engine.Find(name));
        Engine.Frame();
    }

    private static void Release(string name)
    {
        Engine.PointerUp(Engine.Find(name));
        Engine.Frame();
    }

    private static void Tap(string name)
    {
        Press(name);
        Release(name);
    }

    private static void Settings(params string[] toggles)
    {
        Click("PlaySettingButton");
        foreach (string toggle in toggles)
        {
            Click(toggle);
        }
        Click("CloseButton");
    }

    private static void Spread()
    {
        for (int i = 1; i <= 10; i++)
        {
            Engine.SetTouches(
                new Touch { position = new Vector2(490 - 50 * i, 1080), deltaPosition = new Vector2(-50, 0), phase = TouchPhase.Moved },
                new Touch { position = new Vector2(590 + 50 * i, 1080), deltaPosition = new Vector2(50, 0), phase = TouchPhase.Moved });
            Engine.Frame();
        }
    }

    private static void Reopen(int map)
    {
        Click("BackButton");
        Click("ListButton");
        WaitScene("PageItem2");
        Frames(1);
        Click("Map" + map);
        WaitScene("Play");
        Frames(2);
    }

    private static void SolveFromList(int map)
    {
        Assets.Paint(ItemMap(1, map), "#####");
        Frames(1);
        Click("Map" + map);
        WaitScene("Play");
        Frames(2);
        DragCells(0, 0, 4, 0);
        WaitScene("Complete");
    }
}
