/*
 * Turns mouse or touch input on the tutorial board into straight strokes. While the primary button
 * is held over an allowed area and over the board, the first frame records the start cell. Each
 * later frame snaps the pointer's cell to the start cell's row or column and updates the highlight
 * box and the highlighted clues. On release, the direction and length are worked out from the
 * start and last cells and passed to the map checker, then the highlight is cleared.
 */
using UnityEngine;
using Picross;


public class HowToTouchController : Controller {
    [SerializeField] private MapRenderer mapRenderer;
    [SerializeField] private HowToMapChecker mapChecker;
    [SerializeField] private HowToLogicHintGroupController logicController;
    [SerializeField] private HowToAnimationController animationController;

    private Vector2Int _firstTouchIndex;

    private Vector2 _lastTouchPos;
    private Vector2Int _lastTouchIndex;

    private bool isTouching = false;

    private void Update() {
        ControlUpdate();
    }

    /// <summary>
    /// The early return means release handling runs only on frames where the button is up. While
    /// the pointer is held off the board, the last recorded cell and position are kept.
    /// </summary>
    public override void ControlUpdate() {
        if(Input.GetMouseButton(0)) {
            Vector2 inputPos = Input.mousePosition;
            if(animationController.CanTouch(inputPos)) {
                if(mapRenderer.OverlapPoint(inputPos)) {
                    if(!isTouching) {
                        OnControl();
                    }
                    TouchingUpdate();
                }
            }
            return;
        }

        if(isTouching) {
            EndTouch();
        }
    }

    public override void OffControl() {
        mapRenderer.highlightCellImage.gameObject.SetActive(false);
        logicController.ChangeLogicGroupColor(_lastTouchIndex.x, _lastTouchIndex.y, false);
        isTouching = false;
    }

    public override void OnControl() {
        _lastTouchPos = Input.mousePosition;
        _firstTouchIndex = mapRenderer.PointToCellIndex(_lastTouchPos);
        _lastTouchIndex = _firstTouchIndex;

        mapRenderer.highlightCellImage.gameObject.SetActive(true);

        isTouching = true;
    }

    private void TouchingUpdate() {
        var cellIndex = mapRenderer.PointToCellIndex(Input.mousePosition);

        // The axis with the larger offset wins, and a tie, including no movement, locks x, which
        // makes the stroke vertical. Example: start (2, 2) and pointer cell (5, 3) give dx 3 > dy
        // 1, so the cell becomes (5, 2).
        if(Mathf.Abs(cellIndex.x - _firstTouchIndex.x) > Mathf.Abs(cellIndex.y - _firstTouchIndex.y)) {
            cellIndex.y = _firstTouchIndex.y;
        }
        else {
            cellIndex.x = _firstTouchIndex.x;
        }

        var pastCellIndex = _lastTouchIndex;

        _lastTouchIndex = cellIndex;
        _lastTouchPos = Input.mousePosition;



        SetHighlightImage(pastCellIndex, cellIndex);
    }

    private void EndTouch() {
        // Tests the last recorded position, not the release point. If that position fails, the
        // stroke is dropped, but the highlight is still cleared.
        if(animationController.CanTouch(_lastTouchPos)) {
            if(mapRenderer.OverlapPoint(_lastTouchPos)) {

                var checkDir = DirAndLengthCalculator(_lastTouchIndex, out int length);
                mapChecker.CheckTouchCells(checkDir, _firstTouchIndex, length);
            }
        }

        OffControl();
    }

    /// <summary>
    /// Length counts both ends. A change in x makes the stroke horizontal; otherwise it is
    /// vertical, and a stroke that does not move is Down with length 1. Example: first (2, 2) and
    /// last (5, 2) give Right with length 4.
    /// </summary>
    private MapChecker.CheckDir DirAndLengthCalculator(Vector2Int lastTouchIndex, out int length) {
        if(lastTouchIndex.x != _firstTouchIndex.x) {
            if(lastTouchIndex.x > _firstTouchIndex.x) {
                length = lastTouchIndex.x - _firstTouchIndex.x + 1;
                return MapChecker.CheckDir.Right;
            }
            else {
                length = _firstTouchIndex.x - lastTouchIndex.x + 1;
                return MapChecker.CheckDir.Left;
            }
        }
        else {
            if(lastTouchIndex.y > _firstTouchIndex.y) {
                length = lastTouchIndex.y - _firstTouchIndex.y + 1;
                return MapChecker.CheckDir.Up;
            }
            else {
                length = _firstTouchIndex.y - lastTouchIndex.y + 1;
                return MapChecker.CheckDir.Down;
            }
        }
    }

    private void SetHighlightImage(Vector2Int prevTouchIndex, Vector2Int lastTouchIndex) {
        // The box is anchored at the smaller index on each axis. Because the cell is snapped, that
        // is the stroke's lower or left end. The box is length cells long along the stroke and one
        // cell across it.
        Vector2Int minCell = Vector2Int.Min(_firstTouchIndex, lastTouchIndex);
        Vector3 pos = mapRenderer.GetCellPos(minCell.x, minCell.y);
        var checkDir = DirAndLengthCalculator(lastTouchIndex, out int length);

        Vector2 size = Vector2.one * (length * mapRenderer.CellSize);

        if(checkDir == MapChecker.CheckDir.Left || checkDir == MapChecker.CheckDir.Right) {
            size.y = mapRenderer.CellSize;
        }
        else {
            size.x = mapRenderer.CellSize;
        }

        mapRenderer.highlightCellImage.transform.localPosition = pos;
        mapRenderer.highlightCellImage.sizeDelta = size;

        // The previous cell's clues are turned off before the new cell's are turned on, so a row
        // or column the two cells share stays highlighted.
        logicController.ChangeLogicGroupColor(prevTouchIndex.x, prevTouchIndex.y, false);
        logicController.ChangeLogicGroupColor(lastTouchIndex.x, lastTouchIndex.y, true);
    }

}
