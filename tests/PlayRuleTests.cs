using System;
using System.Collections.Generic;
using System.Linq;
using Scenes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules under the Play jobs: marks, clues, auto fill, undo, hints, saves, pad, touch, zoom and settings.</summary>
public class PlayRuleTests : GameTest
{
    private static readonly string[] Full5 = Enumerable.Repeat("#####", 5).ToArray();

    // Auto check: a wrong fill is a locked red cross costing a life, fills stay, crosses erase; the last life ends the stroke.
    [Fact]
    public void AutoCheckLocksWrongFillsAndFailStopsTheStroke()
    {
        BootAtPage1();
        OpenItemMap(1, "###.#", "#..#.", "#.#..", "...##", "#...#");
        Tap(1, 1);
        Assert.Equal((".X...", 1), (Cells[1], Lives));
        Press("XButton");
        DragCells(2, 1, 0, 1);
        Assert.Equal("xXx..", Cells[1]);
        DragCells(2, 1, 0, 1);
        Assert.Equal(".X...", Cells[1]);
        Press("OButton");
        DragCells(0, 0, 2, 0);
        DragCells(1, 1, 1, 0);
        Tap(0, 0);
        Press("XButton");
        Tap(0, 0);
        Assert.Equal(("###..", ".X...", 1), (Cells[0], Cells[1], Lives));
        Press("OButton");
        DragCells(0, 4, 4, 4);
        Assert.Equal(("#xX..", 0), (Cells[4], Lives));
        Assert.NotNull(Engine.Find("RewardButton"));
    }

    // Without auto check: any fill stays grey with no life lost, fill mode erases fills, and neither mode changes the other's mark.
    [Fact]
    public void FreeCheckFillsAnythingAndErasesOnlyItsOwnMark()
    {
        BootAtPage1();
        Settings("AutoCheckToggle");
        OpenItemMap(1, "#####", "#...#", "#####", "#####", "#####");
        DragCells(0, 1, 4, 1);
        Assert.Equal(("#####", 2), (Cells[1], Lives));
        DragCells(0, 1, 4, 1);
        Assert.Equal(".....", Cells[1]);
        Tap(0, 0);
        Press("XButton");
        Tap(0, 0);
        Tap(2, 1);
        Press("OButton");
        Tap(2, 1);
        Assert.Equal(("#....", "..x.."), (Cells[0], Cells[1]));
    }

    // Auto check solves a line only when its runs are the clue's runs; the puzzle ends only with every line solved.
    [Fact]
    public void AutoCheckSolvesExactRunsAndCompletesWithTheLastLine()
    {
        BootAtPage1();
        OpenItemMap(1, "##.##", "###..");
        DragCells(0, 0, 1, 0);
        Assert.Equal("2 2", Clue(0));
        DragCells(3, 0, 4, 0);
        Assert.Equal("[2 2]", Clue(0));
        DragCells(0, 1, 1, 1);
        Assert.Equal("3", Clue(1));
        Frames(30);
        Assert.Equal("Play", Engine.SceneName);
        Tap(2, 1);
        WaitScene("Complete");
    }

    // Without auto check a line is solved by its run lengths in order, wherever they are, and unsolved when broken again.
    [Fact]
    public void FreeCheckSolvesByLengthsInOrderAndUnsolves()
    {
        BootAtPage1();
        Settings("AutoCheckToggle");
        OpenItemMap(1, "##.#.", "#####");
        Tap(0, 0);
        DragCells(3, 0, 4, 0);
        Assert.Equal("2 1", Clue(0));
        Tap(1, 0);
        Tap(3, 0);
        Assert.Equal(("##xx#", "[2 1]"), (Cells[0], Clue(0)));
        Tap(4, 0);
        Assert.Equal("2 1", Clue(0));
    }

    // Auto fill off leaves a solved line's and an empty line's cells empty; on, it crosses them.
    [Fact]
    public void AutoFillCrossesSolvedAndEmptyLinesOnlyWhenOn()
    {
        string[] picture = { "##...", "#####", "#####", "#####", "....." };
        BootAtPage1();
        Settings("AutoFillToggle");
        OpenItemMap(1, picture);
        DragCells(0, 0, 1, 0);
        Assert.Equal(("##...", "[2]", "....."), (Cells[0], Clue(0), Cells[4]));
        ToList();
        Settings("AutoFillToggle");
        OpenListed(5, picture);
        Assert.Equal("xxxxx", Cells[4]);
        DragCells(0, 0, 1, 0);
        Assert.Equal("##xxx", Cells[0]);
    }

    // Undo takes back a whole stroke with its auto-filled crosses; a new stroke drops redo; the first stroke undone disables undo.
    [Fact]
    public void UndoAndRedoWorkOnWholeStrokes()
    {
        BootAtPage1();
        Settings("AutoCheckToggle");
        OpenItemMap(1, "###..", "#####", "#####", "#####", "#####");
        DragCells(0, 0, 2, 0);
        Tap(0, 2);
        Click("UndoButton");
        Assert.Equal(("###xx", "....."), (Cells[0], Cells[2]));
        Click("UndoButton");
        Assert.Equal((".....", "3"), (Cells[0], Clue(0)));
        Assert.False(Game.Click("UndoButton"));
        Click("RedoButton");
        Assert.Equal(("###xx", "[3]"), (Cells[0], Clue(0)));
        Tap(4, 4);
        Assert.False(Game.Click("RedoButton"));
        Assert.Equal(("....#", "....."), (Cells[4], Cells[2]));
    }

    // A hint fills 2 cells on a 5x5 board, 4 on a 15x15 and 5 on a 20x20, and counts down; it also fills a last single cell.
    [Fact]
    public void HintFixesCellsByBoardSize()
    {
        BootAtPage1();
        foreach ((int map, int size, int count) in new[] { (1, 5, 2), (3, 15, 4), (4, 20, 5) })
        {
            if (map == 1)
            {
                OpenItemMap(1, Full5);
            }
            else
            {
                ToList();
                OpenListed(map, Enumerable.Repeat(new string('#', size), size).ToArray());
            }
            Click("HintButton");
            Assert.Equal((count, "2"), (Cells.Sum(r => r.Count(c => c == '#')), HintCount));
        }
        ToList();
        OpenListed(5, new[] { "#" });
        Click("HintButton");
        WaitScene("Complete");
    }

    // Without auto check a hint turns wrong fills into grey crosses, two at a time on a 5x5 board.
    [Fact]
    public void HintCrossesWrongFills()
    {
        BootAtPage1();
        Settings("AutoCheckToggle", "AutoFillToggle");
        OpenItemMap(1, "#.#.#", "#####", "#####", "#####", "#.###");
        for (int column = 0; column < 5; column++)
        {
            DragCells(column, 0, column, 4);
        }
        Click("HintButton");
        string wrong = "" + Cells[0][1] + Cells[0][3] + Cells[4][1];
        Assert.Equal((2, 1), (wrong.Count(c => c == 'x'), wrong.Count(c => c == '#')));
        Assert.Equal(2, Cells.Sum(r => r.Count(c => c == 'x')));
    }

    // Relaunching the game resumes a map's cells, red crosses, lives and hints, also for a map only auto-filled at the start.
    [Fact]
    public void ResumeRestoresCellsLivesAndHints()
    {
        string[] empty = { "#####", "#####", ".....", "#####", "#####" };
        string[] tall = { "#########.", "##########" };
        BootAtPage1();
        OpenItemMap(1, empty);
        Assert.Equal(2, Lives);
        ToList();
        OpenListed(2, tall);
        Tap(9, 0);
        Click("HintButton");
        List<string> cells = Cells;
        Assert.Equal(('X', 2, "2"), (cells[0][9], Lives, HintCount));
        Boot();
        OpenItemMap(1, empty);
        Assert.Equal(("xxxxx", 2, "3"), (Cells[2], Lives, HintCount));
        ToList();
        OpenListed(2, tall);
        Assert.Equal(cells, Cells);
        Assert.Equal((2, "2"), (Lives, HintCount));
    }

    // The pad cursor wraps on every edge and, held, repeats every 0.2 s after a 0.3 s wait; held O marks until a wrong cell, then after a new press.
    [Fact]
    public void PadWrapsRepeatsAndStopsMarkingAfterAWrongCell()
    {
        BootAtPage1();
        OpenItemMap(2, "####.#####", "##########");
        var visits = new List<(int, int)>();
        foreach (string pad in new[] { "PadLeft", "PadLeft", "PadRight", "PadUp", "PadDown" })
        {
            Press(pad);
            visits.Add(Cursor());
        }
        Assert.Equal(new[] { (0, 0), (9, 0), (0, 0), (0, 9), (0, 0) }, visits);
        Engine.PointerDown(Engine.Find("OButton"));
        Engine.PointerDown(Engine.Find("PadRight"));
        var steps = new List<int>();
        for (int frame = 1; frame <= 90; frame++)
        {
            int column = Cursor().Item1;
            Engine.Frame();
            if (Cursor().Item1 != column)
            {
                steps.Add(frame);
            }
        }
        Assert.Equal(new[] { 32, 44, 56, 68, 80 }, steps);
        Engine.PointerUp(Engine.Find("PadLeft"));
        Frames(12);
        Engine.PointerUp(Engine.Find("OButton"));
        Engine.PointerDown(Engine.Find("OButton"));
        Frames(12);
        Engine.PointerUp(Engine.Find("PadRight"));
        Frames(30);
        Assert.Equal(((8, 0), "##X..##.", 2), (Cursor(), Cells[0].Substring(2), Lives));
    }

    // A drag marks a straight run locked to the longer axis (ties vertical), counting both ends; a release off the left or top marks nothing.
    [Fact]
    public void TouchLocksAxisCountsBothEndsAndIgnoresLeftTopReleases()
    {
        BootAtPage1();
        OpenItemMap(1, Full5);
        DragCells(0, 0, 2, 1);
        DragCells(0, 2, 2, 4);
        DragCells(3, 4, 1, 4);
        Drag(Cell(4, 1), new Vector2(200, Cell(4, 1).y));
        Drag(Cell(4, 1), new Vector2(Cell(4, 1).x, 1500));
        Drag(Cell(3, 3), new Vector2(900, Cell(3, 3).y));
        Assert.Equal(new[] { "###..", ".....", "#....", "#..##", "####." }, Cells);
    }

    // Zoomed in, holding a drag beyond the board's edge slides the board; past the right edge the run ends at the last cell.
    [Fact]
    public void TouchBeyondTheEdgeSlidesTheZoomedBoard()
    {
        BootAtPage1();
        OpenItemMap(1, Full5);
        Pinch(100, 900);
        Transform mover = Engine.Find("MapMover").transform;
        float y = mover.localPosition.y;
        Engine.SetMouse(Cell(2, 2), true);
        Engine.Frame();
        Engine.SetMouse(new Vector2(540, 450), true);
        Frames(10);
        Engine.SetMouse(new Vector2(540, 450), false);
        Frames(2);
        Assert.True(mover.localPosition.y > y + 20);
        Pinch(900, 650);
        Drag(Cell(4, 2), new Vector2(1070, Cell(4, 2).y));
        Assert.Equal("..#.#", Cells[2]);
    }

    // Pinches scale the board within 1 and 2; one finger pans it within 240 x (scale - 1) each way.
    [Fact]
    public void ZoomClampsScaleAndPan()
    {
        BootAtPage1();
        OpenItemMap(1, Full5);
        Transform mover = Engine.Find("MapMover").transform;
        var states = new List<(double, double, double)>();
        Pinch(100, 900, new Vector2(2000, 2000));
        states.Add(Zoomed(mover));
        Pinch(300, 300, new Vector2(-5000, -5000));
        states.Add(Zoomed(mover));
        Pinch(900, 100, new Vector2(100, 100));
        states.Add(Zoomed(mover));
        Pinch(100, 350, new Vector2(3000, -3000));
        states.Add(Zoomed(mover));
        Assert.Equal(new (double, double, double)[] { (2, 240, 240), (2, -240, -240), (1, 0, 0), (1.5, 120, -120) }, states);
    }

    // Settings apply on closing the pop-up: map colour swaps picture and grey fills; auto check on turns wrong fills red and costs lives.
    [Fact]
    public void SettingsApplyOnCloseToColoursLivesAndWrongFills()
    {
        BootAtPage1();
        OpenItemMap(1, "#####", "#...#", "#####", "#####", "#####");
        Tap(0, 0);
        Color picture = Pixel(0, 0);
        Assert.True(picture != Color.gray && picture.a > 0);
        Settings("MapColorToggle");
        Assert.True(Pixel(0, 0) == Color.gray);
        Settings("MapColorToggle");
        Assert.True(Pixel(0, 0) == picture);
        Click("PlaySettingButton");
        Click("AutoCheckToggle");
        Assert.NotNull(Engine.Find("Lives"));
        Click("CloseButton");
        Assert.Null(Engine.Find("Lives"));
        Tap(1, 1);
        Assert.Equal((".#...", 2), (Cells[1], Lives));
        Settings("AutoCheckToggle");
        Assert.Equal((".X...", 1), (Cells[1], Lives));
        Assert.NotNull(Engine.Find("Lives"));
    }

    private static (double, double, double) Zoomed(Transform mover) => (Math.Round(mover.localScale.x, 2), Math.Round(mover.localPosition.x, 1), Math.Round(mover.localPosition.y, 1));

    private static string HintCount => Engine.Find("HintCount").GetComponent<Text>().text;

    private static string Clue(int row) => Game.Board()[row].Split("  ")[1];

    private static Color Pixel(int column, int row)
    {
        MapRenderer renderer = UnityEngine.Object.FindObjectOfType<MapRenderer>();
        return renderer.GetComponent<Image>().sprite.texture.GetPixel(column, renderer.MaxCellCount - 1 - row);
    }

    /// <summary>The pad cursor's cell: column, row from the top.</summary>
    private static (int, int) Cursor()
    {
        MapRenderer renderer = UnityEngine.Object.FindObjectOfType<MapRenderer>();
        Vector3 position = Engine.Find("SelectedCellLine").transform.localPosition / renderer.CellSize;
        return ((int)Math.Round(position.x + renderer.MaxCellCount / 2f), (int)Math.Round(renderer.MaxCellCount / 2f - 1 - position.y));
    }

    private static void Tap(int column, int row) => DragCells(column, row, column, row);

    private static void Press(string button)
    {
        Engine.PointerDown(Engine.Find(button));
        Engine.Frame();
        Engine.PointerUp(Engine.Find(button));
        Engine.Frame();
    }

    private static void Settings(params string[] toggles)
    {
        Click(Engine.SceneName == "Play" ? "PlaySettingButton" : "SettingButton");
        foreach (string toggle in toggles)
        {
            Click(toggle);
        }
        Click("CloseButton");
    }

    private static void ToList()
    {
        Click("BackButton");
        Click("ListButton");
        WaitScene("PageItem2");
        Frames(1);
    }

    private static void OpenListed(int map, string[] picture)
    {
        Assets.Paint(ItemMap(1, map), picture);
        Click("Map" + map);
        WaitScene("Play");
        Frames(2);
    }

    /// <summary>Two fingers on the board's centre spread from one distance to another, then one pans and all lift.</summary>
    private static void Pinch(float from, float to, Vector2 pan = default)
    {
        Vector2 centre = Engine.Find("MapMover").transform.position;
        for (int i = 0; i <= 10; i++)
        {
            float distance = from + (to - from) * i / 10, step = i == 0 ? 0 : (to - from) / 20;
            Engine.SetTouches(Finger(centre.x - distance / 2, centre.y, -step), Finger(centre.x + distance / 2, centre.y, step));
            Engine.Frame();
        }
        Engine.SetTouches(new Touch { position = centre, deltaPosition = pan, phase = TouchPhase.Moved });
        Engine.Frame();
        Engine.SetTouches();
        Frames(2);
    }

    private static Touch Finger(float x, float y, float dx) => new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), phase = TouchPhase.Moved };
}
