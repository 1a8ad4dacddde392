/*
 * Builds the row and column clue groups for the tutorial puzzle from the map renderer's target
 * pixels and places them beside the board, with ruler marks every five cells. It sums the ints the
 * groups return into one counter. After each player stroke, callers rebuild the run list of a
 * touched row or column from the player's marks and hand it to that group. The group's returned
 * change is added to the counter, and when the counter hits zero the map is marked complete and
 * the completion scene loads. Highlight and completion queries are passed straight to the group at
 * the given index.
 */
using Picross;
using System.Collections.Generic;
using UnityEngine;

public class HowToLogicHintGroupController : MonoBehaviour {
    private LogicHintGroup[] _rowLogicHintGroups;
    private LogicHintGroup[] _colLogicHintGroups;

    /// <summary>
    /// Sum of the values returned by AddLogicHint at build time and by NotAutoCheckLogicHints after
    /// each check. Completion is tested only during a check, never during the build, and the
    /// counter is not reset in this class.
    /// </summary>
    private int remainLogicGroupCount;

    [SerializeField] private GameObject pf_rowLogicHintGroup;
    [SerializeField] private GameObject pf_colLogicHintGroup;

    [SerializeField] private RectTransform rowHolder;
    [SerializeField] private RectTransform colHolder;
    [SerializeField] private RectTransform rowLogicCanvas;
    [SerializeField] private RectTransform colLogicCanvas;

    [SerializeField] private MapRenderer mapRenderer;

    [SerializeField] private GraduationController rowGraduationController;
    [SerializeField] private GraduationController colGraduationController;
    public bool IsComplete { get; private set; }

    /// <summary>
    /// Reads MaxCellCount, CellSize and CellScale from the renderer, so the renderer must be
    /// initialised before this runs. Columns are laid out left to right at cellSize * x.
    /// </summary>
    public void CreateLogicHintGroup() {
        int maxCellCount = mapRenderer.MaxCellCount;
        float cellSize = mapRenderer.CellSize;
        Vector3 cellScale = mapRenderer.CellScale;
        _colLogicHintGroups = new LogicHintGroup[maxCellCount];
        for(int x = 0; x < maxCellCount; x++) {
            var obj = Instantiate(pf_colLogicHintGroup, colLogicCanvas);
            obj.transform.localPosition = new Vector3(cellSize * x, 0f);
            obj.transform.localScale = cellScale;
            _colLogicHintGroups[x] = obj.GetComponentInChildren<LogicHintGroup>();
            _colLogicHintGroups[x].parent = obj.transform;
            var check = _colLogicHintGroups[x].AddLogicHint(CreateColLogicInfo(x, mapRenderer.IsColorPixel));
            remainLogicGroupCount += check;

            //graduation
            if(x != 0 && x != maxCellCount - 1) {
                if((x + 1) % 5 == 0) {
                    colGraduationController.AddGraduation(new Vector3(cellSize * (x + 1), -GraduationController.START_POS), (x + 1).ToString());
                }
            }
        }

        _rowLogicHintGroups = new LogicHintGroup[maxCellCount];
        for(int y = 0; y < maxCellCount; y++) {
            var obj = Instantiate(pf_rowLogicHintGroup, rowLogicCanvas);
            // Row y sits at cellSize * (y - (max - 1)), so higher rows are placed higher and the
            // top row is at 0. With 5 cells and cellSize 1, y = 0 is at -4 and y = 4 is at 0.
            obj.transform.localPosition = new Vector3(0f, cellSize * (y - (maxCellCount - 1)));
            obj.transform.localScale = cellScale;
            _rowLogicHintGroups[y] = obj.GetComponentInChildren<LogicHintGroup>();
            _rowLogicHintGroups[y].parent = obj.transform;
            var check = _rowLogicHintGroups[y].AddLogicHint(CreateRowLogicInfo(y, mapRenderer.IsColorPixel));
            remainLogicGroupCount += check;

            //graduation
            if(y != 0 && y != maxCellCount - 1) {
                if((y + 1) % 5 == 0) {
                    rowGraduationController.AddGraduation(new Vector3(GraduationController.START_POS, cellSize * -(y + 1)),
                        (y + 1).ToString());
                }
            }
        }
    }
    /// <summary>
    /// Scans left to right and records each run of cells where cellChecker is true as (start x,
    /// length). A run still open at the end of the row is closed after the loop, and a row with no
    /// true cell yields the single entry (0, 0). Example: true, true, false, true, false gives (0,
    /// 2) and (3, 1).
    /// </summary>
    private List<LogicHintInfo> CreateRowLogicInfo(int y, CellChecker cellChecker) {
        List<LogicHintInfo> logicHintInfos = new List<LogicHintInfo>();
        int maxCellCount = mapRenderer.MaxCellCount;
        int index = -1;
        int combo = 0;
        for(int x = 0; x < maxCellCount; x++) {
            if(cellChecker(x, y)) {
                if(index != -1) {
                    combo++;
                }
                else {
                    index = x;
                    combo = 1;
                }
            }
            else if(index != -1) {
                logicHintInfos.Add(new LogicHintInfo(index, combo));
                index = -1;
                combo = 0;
            }
        }
        if(index != -1) {
            logicHintInfos.Add(new LogicHintInfo(index, combo));
        }
        if(logicHintInfos.Count == 0) {
            logicHintInfos.Add(new LogicHintInfo(0, 0));
        }
        return logicHintInfos;
    }
    /// <summary>
    /// Scans from the top (y = max - 1) downward, so each entry's index is the top cell of its run.
    /// With 5 cells where y = 4, 3 and 0 are true, the result is (4, 2) and (0, 1).
    /// </summary>
    private List<LogicHintInfo> CreateColLogicInfo(int x, CellChecker cellChecker) {
        List<LogicHintInfo> logicHintInfos = new List<LogicHintInfo>();
        int maxCellCount = mapRenderer.MaxCellCount;
        int index = -1;
        int combo = 0;
        for(int y = maxCellCount - 1; y >= 0; y--) {
            if(cellChecker(x, y)) {
                if(index != -1) {
                    combo++;
                }
                else {
                    index = y;
                    combo = 1;
                }
            }
            else if(index != -1) {
                logicHintInfos.Add(new LogicHintInfo(index, combo));
                index = -1;
                combo = 0;
            }
        }
        if(index != -1) {
            logicHintInfos.Add(new LogicHintInfo(index, combo));
        }
        if(logicHintInfos.Count == 0) {
            logicHintInfos.Add(new LogicHintInfo(0, 0));
        }
        return logicHintInfos;
    }
    /// <summary>
    /// The IsComplete guard stops Complete from running a second time if the counter comes back to
    /// zero later.
    /// </summary>
    public void RowHintGroupCheck(int y, CellChecker cellChecker) {
        var remainChange = _rowLogicHintGroups[y].NotAutoCheckLogicHints(CreateRowLogicInfo(y, cellChecker));
        remainLogicGroupCount += remainChange;
        if(!IsComplete && remainLogicGroupCount == 0) {
            Complete();
        }
    }
    public void ColHintGroupCheck(int x, CellChecker cellChecker) {
        var remainChange = _colLogicHintGroups[x].NotAutoCheckLogicHints(CreateColLogicInfo(x, cellChecker));
        remainLogicGroupCount += remainChange;
        if(!IsComplete && remainLogicGroupCount == 0) {
            Complete();
        }
    }
    private void SetActiveGraduationController(bool active) {
        rowGraduationController.gameObject.SetActive(active);
        colGraduationController.gameObject.SetActive(active);
    }
    /// <summary>
    /// The map data's flag and IsCurMapComplete are raised only when the map had not been cleared
    /// before. The completion scene loads either way.
    /// </summary>
    private void Complete() {
        IsComplete = true;
        if(!MapMgr.Instance.CurMapData.IsCompleted) {
            MapMgr.Instance.CurMapData.IsCompleted = true;
            MapMgr.Instance.IsCurMapComplete = true;
        }
        SceneMgr.Instance.LoadCompleteScene();
    }

    /// <summary>
    /// Highlights the column and the row that cross at cell (x, y) together.
    /// </summary>
    public void ChangeLogicGroupColor(int x, int y, bool isHighlight) {
        _colLogicHintGroups[x].ChangeColor(isHighlight);
        _rowLogicHintGroups[y].ChangeColor(isHighlight);
    }

    public bool GetRowGroupCompleted(int y) {
        return _rowLogicHintGroups[y].IsCompleted;
    }
    public bool GetColGroupCompleted(int x) {
        return _colLogicHintGroups[x].IsCompleted;
    }

    /// <summary>
    /// Answers whether cell (x, y) counts as filled. It is given mapRenderer.IsColorPixel to
    /// describe the solution and the checker's IsColorMarkedCell to describe the player's marks.
    /// </summary>
    public delegate bool CellChecker(int x, int y);
}
