/*
 * Keeps the tutorial board's mark state for each cell and applies a straight stroke of fill or
 * cross marks to it. Start sets up the renderer, the cell grid and the clue groups, and wires the
 * O and X buttons to switch the marking mode. CheckTouchCells walks the stroke and changes each
 * cell through ChangeCellState. It rechecks the clue group of every line the stroke crosses, plus
 * the line it runs along. It then moves the tutorial to the next page once the line or lines named
 * for the current page report completed, plays a sound and writes the pixel changes to the
 * texture.
 */
using UnityEngine;
using Picross;

public class HowToMapChecker : MonoBehaviour {
    [SerializeField] private MapRenderer mapRenderer;
    [SerializeField] private CrossMaker crossMaker;

    [SerializeField] private HowToLogicHintGroupController logicController;

    [SerializeField] private ButtonPressChecker oButtonPressChecker;
    [SerializeField] private ButtonPressChecker xButtonPressChecker;

    [SerializeField] private SpriteSwap oButtonSpriteSwap;
    [SerializeField] private SpriteSwap xButtonSpriteSwap;

    [SerializeField] private HowToAnimationController animationController;
    /// <summary>
    /// Indexed [y, x], so every access swaps the coordinates.
    /// </summary>
    private MapCell[,] _mapCells;
    /// <summary>
    /// True means the O mode, which fills cells, and false means the X mode, which crosses them. It
    /// starts in fill mode.
    /// </summary>
    private bool IsColorMark = true;
    private Vector2 _halfCellPos;
    
    private void Start() {
        mapRenderer.Init();
        CreateMapCells();

        // Half a cell on each axis, added to GetCellPos(x, y) when a cross is placed.
        _halfCellPos = Vector2.one * mapRenderer.CellSize * 0.5f;

        logicController.CreateLogicHintGroup();

        oButtonPressChecker.OnPointDownEvent += () => OnOButtonDown();
        xButtonPressChecker.OnPointDownEvent += () => OnXButtonDown();
    }

    private void CreateMapCells() {
        int maxCellCount = mapRenderer.MaxCellCount;
        _mapCells = new MapCell[maxCellCount, maxCellCount];
        for(int y = 0; y < maxCellCount; y++) {
            for(int x = 0; x < maxCellCount; x++) {
                _mapCells[y, x] = new MapCell(new Vector2Int(x, y));
            }
        }
    }

    public bool IsColorMarkedCell(int x, int y) {
        return _mapCells[y, x].State == MapCell.CellState.ColorMark;
    }

    private void OnOButtonDown() {
        IsColorMark = true;
        oButtonSpriteSwap.ChangeSprite(IsColorMark);
        xButtonSpriteSwap.ChangeSprite(!IsColorMark);
    }

    private void OnXButtonDown() {
        IsColorMark = false;
        oButtonSpriteSwap.ChangeSprite(IsColorMark);
        xButtonSpriteSwap.ChangeSprite(!IsColorMark);
    }

    /// <summary>
    /// The start cell's state decides the action for the whole stroke: an empty start cell marks
    /// cells in the current mode, and any other state clears them. length counts the start cell,
    /// and the loop also stops at the board edge. Example: Right from (1, 2) with length 3 visits x
    /// = 1, 2 and 3.
    /// </summary>
    public void CheckTouchCells(MapChecker.CheckDir checkDir, Vector2Int startIndex, int length) {
        MapCell.CellState firstCellState = _mapCells[startIndex.y, startIndex.x].State;
        if(checkDir == MapChecker.CheckDir.Left) {
            for(int x = startIndex.x; x >= 0 && length > 0; x--, length--) {
                // When ChangeCellState returns false, the stroke ends at this cell, but this
                // column's clue is still rechecked first.
                if(!ChangeCellState(x, startIndex.y, firstCellState, CalcChangeState(x, startIndex.y, firstCellState))) {
                    logicController.ColHintGroupCheck(x, IsColorMarkedCell);
                    break;
                }
                logicController.ColHintGroupCheck(x, IsColorMarkedCell);
            }

            logicController.RowHintGroupCheck(startIndex.y, IsColorMarkedCell);
        }

        else if(checkDir == MapChecker.CheckDir.Right) {
            for(int x = startIndex.x; x < mapRenderer.MaxCellCount && length > 0; x++, length--) {
                if(!ChangeCellState(x, startIndex.y, firstCellState, CalcChangeState(x, startIndex.y, firstCellState))) {
                    logicController.ColHintGroupCheck(x, IsColorMarkedCell);
                    break;
                }
                logicController.ColHintGroupCheck(x, IsColorMarkedCell);
            }

            logicController.RowHintGroupCheck(startIndex.y, IsColorMarkedCell);
        }

        else if(checkDir == MapChecker.CheckDir.Down) {
            // Down lowers y and Up (the last branch) raises it, which matches the row layout,
            // where higher y sits higher.
            for(int y = startIndex.y; y >= 0 && length > 0; y--, length--) {
                if(!ChangeCellState(startIndex.x, y, firstCellState, CalcChangeState(startIndex.x, y, firstCellState))) {
                    logicController.RowHintGroupCheck(y, IsColorMarkedCell);
                    break;
                }
                logicController.RowHintGroupCheck(y, IsColorMarkedCell);
            }

            logicController.ColHintGroupCheck(startIndex.x, IsColorMarkedCell);
        }

        else {
            for(int y = startIndex.y; y < mapRenderer.MaxCellCount && length > 0; y++, length--) {
                if(!ChangeCellState(startIndex.x, y, firstCellState, CalcChangeState(startIndex.x, y, firstCellState))) {
                    logicController.RowHintGroupCheck(y, IsColorMarkedCell);
                    break;
                }
                logicController.RowHintGroupCheck(y, IsColorMarkedCell);
            }

            logicController.ColHintGroupCheck(startIndex.x, IsColorMarkedCell);
        }

        bool check = true;

        // checkLines[Page] names the column (x) and row (y) this tutorial page waits on, with -1
        // meaning no requirement on that axis. The page advances only if every named line is
        // complete.
        var checkLine = animationController.checkLines[animationController.Page];
        if(checkLine.x != -1) {
            if(!logicController.GetColGroupCompleted(checkLine.x)) {
                check = false;
            }
        }
        if(checkLine.y != -1) {
            if(!logicController.GetRowGroupCompleted(checkLine.y)) {
                check = false;
            }
        }

        if(check) {
            animationController.NextButton();
        }

        SoundMgr.Instance.PlayEfx("logicButton");
        mapRenderer.TextureApply();
    }

    /// <summary>
    /// Toggle rule: an empty cell gets the mark for the current mode, and a marked cell goes back
    /// to None.
    /// </summary>
    private MapCell.CellState CalcChangeState(int x, int y, MapCell.CellState beforeState) {
        if(beforeState == MapCell.CellState.None) {
            return IsColorMark ? MapCell.CellState.ColorMark : MapCell.CellState.CrossMark;
        }
        else {
            return MapCell.CellState.None;
        }
    }

    /// <summary>
    /// Returns true without doing anything when the cell already has the target state, when it is
    /// Wrong, when a clear would hit a cell whose state differs from the stroke's first cell, or
    /// when a mark would land on a cell that is not empty. Because of the clear rule, a clear
    /// stroke that starts on a fill leaves crosses alone. Returns false only when it places a mark
    /// that is neither a fill nor a cross.
    /// </summary>
    public bool ChangeCellState(int x, int y, MapCell.CellState firstCellState, MapCell.CellState changeState) {
        bool isWrongCell = false;

        MapCell.CellState curState = _mapCells[y, x].State;

        if(changeState == curState) {
            return true;
        }
        if(curState == MapCell.CellState.Wrong) {
            //틀린 건 건드릴 수 없음
            return true;
        }


        if(changeState == MapCell.CellState.None) {
            if(firstCellState != curState) {
                return true;
            }


            // Fills are drawn only as pixels and have no cross object, so only the other states
            // have an object to dispose of.
            if(curState != MapCell.CellState.ColorMark) {
                _mapCells[y, x].DisposeCross();
            }

            mapRenderer.SetClearPixel(x, y);
        }
        else {
            if(curState != MapCell.CellState.None) {
                return true;
            }

            if(changeState == MapCell.CellState.ColorMark) {
                mapRenderer.SetBasicColorPixel(x, y);
            }
            else {
                Color color;
                // Gray is used for a normal cross. Any other mark state is drawn red and marks the
                // cell as wrong.
                if(changeState == MapCell.CellState.CrossMark) {
                    color = Color.gray;
                }
                else {
                    color = Color.red;
                    isWrongCell = true;
                }

                var cross = crossMaker.CreateCross(color);
                cross.transform.localPosition = mapRenderer.GetCellPos(x, y) + _halfCellPos;
                cross.transform.localScale = mapRenderer.CellScale;
                _mapCells[y, x].Cross = cross;
            }
        }

        // The state is written only after every early return and visual change, so a no-op never
        // alters it.
        _mapCells[y, x].State = changeState;

        return !isWrongCell;
    }

    public MapCell.CellState GetCellState(int x, int y) {
        return _mapCells[y, x].State;
    }
}
