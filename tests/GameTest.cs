using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Picross;
using Scenes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example host does: a save folder of its own, frames, clicks and fingers.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "picross-tests", Guid.NewGuid().ToString("N"));

    /// <summary>Starts the game as a new run on this test's save and lets it load past the loading scenes.</summary>
    protected void Boot()
    {
        Game.Start(DataPath);
        RunUntil(() => Engine.SceneName != "Loading" && Engine.SceneName != "MgrLoading");
    }

    /// <summary>Starts on a save that has seen the first play, so the game opens at Page1.</summary>
    protected void BootAtPage1()
    {
        Boot();
        if (Engine.SceneName == "Intro")
        {
            SettingMgr.Instance.SetNotFirstPlay();
            Boot();
        }
        Assert.Equal("Page1", Engine.SceneName);
    }

    protected static void Frames(int count) => Engine.Frames(count);

    protected static void Seconds(float seconds) => Engine.Seconds(seconds);

    protected static void RunUntil(Func<bool> done, float maxSeconds = 15)
    {
        for (int i = 0; i < maxSeconds * 60 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done(), "still in " + Engine.SceneName);
    }

    protected static void WaitScene(string scene) => RunUntil(() => Engine.SceneName == scene);

    protected static void Click(string button)
    {
        Assert.True(Game.Click(button), "no shown button " + button + " in " + Engine.SceneName);
        Engine.Frame();
    }

    protected static void Back()
    {
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
    }

    protected static MapData ItemMap(int stage, int map) => MapMgr.Instance.list_MapInfo[(stage - 1) * NormalMapStage.MAX_COUNT + map - 1];

    /// <summary>From Page1 through the menus to a map of stage 1 (maps 1 to 9: sizes 5, 10, 15, 20, 5, ...).</summary>
    protected static void OpenItemMap(int map, params string[] picture)
    {
        if (picture.Length > 0)
        {
            Assets.Paint(ItemMap(1, map), picture);
        }
        Click("StartButton");
        WaitScene("Page2");
        Click("ItemButton");
        WaitScene("PageItem");
        Click("StageButton1");
        WaitScene("PageItem2");
        Frames(1);
        Click("Map" + map);
        WaitScene("Play");
        Frames(2);
    }

    /// <summary>The screen point of a board cell: column from the left, row from the top.</summary>
    protected static Vector2 Cell(int column, int row)
    {
        MapRenderer renderer = UnityEngine.Object.FindObjectOfType<MapRenderer>();
        float size = renderer.CellSize * ZoomController.CurScale;
        Vector2 leftTop = renderer.GetLeftTopPos();
        return new Vector2(leftTop.x + (column + 0.5f) * size, leftTop.y - (row + 0.5f) * size);
    }

    protected static void Drag(Vector2 from, Vector2 to)
    {
        for (int i = 0; i <= 6; i++)
        {
            Engine.SetMouse(from + (to - from) * (i / 6f), true);
            Engine.Frame();
        }
        Engine.SetMouse(to, false);
        Frames(2);
    }

    protected static void DragCells(int column1, int row1, int column2, int row2) => Drag(Cell(column1, row1), Cell(column2, row2));

    /// <summary>The board's cell rows, top first, without the clues.</summary>
    protected static List<string> Cells => Game.Board().Take(UnityEngine.Object.FindObjectOfType<MapRenderer>().MaxCellCount).Select(r => r.Split(' ')[0]).ToList();

    protected static bool Shown(string name) => Engine.Find(name) != null;

    /// <summary>One finger across the screen by dx pixels (negative: to the left, the next page).</summary>
    protected static void SwipeBy(float dx)
    {
        Engine.SetMouse(new Vector2(540, 1000), true);
        Engine.Frame();
        Engine.SetMouse(new Vector2(540 + dx, 1000), false);
        Engine.Frame();
    }

    protected static int Lives => Engine.Find("Lives", true).transform.childCount;

    public void Dispose()
    {
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
