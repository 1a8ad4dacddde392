/*
 * Moves the selected cell with direction buttons and marks cells along the way while an O or X
 * button is held, or the center button in one-hand mode. A press moves one cell at once if pad
 * mode is already active. After FIRST_WAIT_TIME, ControlUpdate keeps stepping every MOVE_DELAY
 * seconds until the matching button is released. The selection lives in
 * MapController.LastTouchIndex, is drawn by selectedCellLine, and has its row and column hint
 * groups highlighted. The cell state captured when a mark button went down is passed to every mark
 * of that hold.
 */
using UnityEngine;

public class PadController : Controller
{
    #region USE_DEFINE
    /// <summary>
    /// Repeating starts 0.3 s after a press, then steps every 0.2 s.
    /// </summary>
    const float FIRST_WAIT_TIME = 0.3f;
    const float MOVE_DELAY = 0.2f;

    /// <summary>
    /// The order must match MapChecker.CheckDir, because CheckCell casts one into the other.
    /// </summary>
    public enum PadDir
    {
        Left,
        Right,
        Down,
        Up
    }

    #endregion

    [SerializeField] private MapController mapController;
    [SerializeField] private MapRenderer mapRenderer;

    [SerializeField] private MapChecker mapChecker;

    [SerializeField] private ZoomController zoomController;

    [SerializeField] private SelectedCellLine selectedCellLine;

    [SerializeField] private ButtonPressChecker oButtonPressChecker;
    [SerializeField] private ButtonPressChecker xButtonPressChecker;

    [SerializeField] private LogicHintGroupController logicController;

    [SerializeField] private ButtonPressChecker centerButtonPressChecker;

    PadDir _padDir;

    bool isPressing;
    float _firstPressedTime;
    float _pressingTime;

    /// <summary>
    /// Holds the last CheckPadCell result. While it is true, repeat steps move without marking
    /// until a new press clears it.
    /// </summary>
    bool _isBeforeWrong;
    /// <summary>
    /// State of the selected cell when the mark button went down; it is passed to each CheckPadCell
    /// of that hold.
    /// </summary>
    MapCell.CellState _firstCellState;

    SpriteSwap _spriteSwap;

    void Start()
    {
        selectedCellLine.Init(mapRenderer.CellSize);
        // Pressing the center button starts marking at the current cell through OnOxButtonDown.
        centerButtonPressChecker.OnPointDownEvent += OnOxButtonDown;
    }

    public override void ControlUpdate()
    {
        // _pressingTime accrues frame time, and each MOVE_DELAY of it becomes one step, at most
        // one step per frame.
        if (isPressing&&Time.time - _firstPressedTime > FIRST_WAIT_TIME)
        {
            if (_pressingTime > MOVE_DELAY)
            {
                // Subtracting instead of zeroing carries the excess over, so long frames catch up
                // and the average rate holds.
                _pressingTime -= MOVE_DELAY;
                MoveCell();
                if (!_isBeforeWrong)
                {
                    CheckCell();
                }
            }
            _pressingTime += Time.deltaTime;
        }
    }

    public override void OffControl()
    {
        selectedCellLine.gameObject.SetActive(false);
        // Clears the hint highlighting for the row and column of the current selection.
        logicController.ChangeLogicGroupColor(mapController.LastTouchIndex.x, mapController.LastTouchIndex.y, false);
    }

    public override void OnControl()
    {
        // Entering pad mode eases the zoom back to its minimum scale.
        StartCoroutine(zoomController.ChangeBasicZoomSize());
        selectedCellLine.gameObject.SetActive(true);
        logicController.ChangeLogicGroupColor(mapController.LastTouchIndex.x, mapController.LastTouchIndex.y, true);
    }

    public void PadButtonDown(PadDir padDir,SpriteSwap spriteSwap)
    {
        _padDir = padDir;

        // None shows the cursor at the saved selection without moving. Pad steps once. Touch and
        // Zoom ignore the press and leave the pressing state untouched.
        switch (mapController.CurControllState)
        {
            case MapController.ControllState.None:
                OnControl();
                selectedCellLine.transform.localPosition = mapRenderer.GetCellPos(mapController.LastTouchIndex.x, mapController.LastTouchIndex.y);
                break;
            case MapController.ControllState.Pad:
                MoveCell();
                // A held O or X marks the cell moved onto, as the repeat steps do.
                CheckCell();
                break;
            case MapController.ControllState.Touch:
                return;
            case MapController.ControllState.Zoom:
                return;
        }

        // The hold timer restarts, so each new press waits FIRST_WAIT_TIME again before repeating.
        isPressing = true;
        _isBeforeWrong = false;
        mapController.ChangeControllState(MapController.ControllState.Pad);
        _firstPressedTime = Time.time;
        _pressingTime = 0;

        // Only one direction button shows its pressed sprite. Pressing a new direction without
        // lifting the first releases the old sprite.
        if(_spriteSwap!=null)
        {
            _spriteSwap.ChangeSprite(false);
        }
        _spriteSwap = spriteSwap;
        _spriteSwap.ChangeSprite(true);
    }

    public void PadButtonUp(PadDir padDir)
    {
        if(mapController.CurControllState!= MapController.ControllState.Pad)
        {
            return;
        }

        // Releasing a direction that a newer press has replaced is ignored, so the newer hold
        // continues.
        if(_padDir!= padDir)
        {
            return;
        }

        isPressing = false;
        _spriteSwap.ChangeSprite(false);
        _spriteSwap = null;
    }

    private void MoveCell()
    {
        // Steps one cell and wraps at the edges: Right from the last column goes to column 0, and
        // Down from row 0 goes to row MaxCellCount-1.
        Vector2Int curIndex = mapController.LastTouchIndex;
        Vector2Int checkIndex = curIndex;
        switch (_padDir)
        {
            case PadDir.Up:
                if (++curIndex.y >= mapRenderer.MaxCellCount)
                {
                    curIndex.y = 0;
                }
                break;
            case PadDir.Down:
                if (--curIndex.y < 0)
                {
                    curIndex.y = mapRenderer.MaxCellCount - 1;
                }
                break;
            case PadDir.Left:
                if (--curIndex.x < 0)
                {
                    curIndex.x = mapRenderer.MaxCellCount - 1;
                }
                break;
            case PadDir.Right:
                if (++curIndex.x >= mapRenderer.MaxCellCount)
                {
                    curIndex.x = 0;
                }
                break;
        }

        selectedCellLine.transform.localPosition = mapRenderer.GetCellPos(curIndex.x, curIndex.y);
        mapController.LastTouchIndex = curIndex;

        // The old highlight is cleared before the new one is set, so anything both calls touch
        // ends up highlighted.
        logicController.ChangeLogicGroupColor(checkIndex.x, checkIndex.y, false);
        logicController.ChangeLogicGroupColor(curIndex.x, curIndex.y, true);
    }

    private void CheckCell()
    {
        // One-hand mode marks only while the center button is held; otherwise holding either O or
        // X marks.
        if (MonoSingleton<SettingMgr>.Instance.UseOneHandMode)
        {
            if (centerButtonPressChecker.IsPressing)
            {
                // The direction is converted by enum value, which relies on the matching order of
                // the two enums.
                MapChecker.CheckDir checkDir = (MapChecker.CheckDir)_padDir;
                _isBeforeWrong = mapChecker.CheckPadCell(checkDir, mapController.LastTouchIndex, _firstCellState);
            }
        }
        else
        {
             if (oButtonPressChecker.IsPressing || xButtonPressChecker.IsPressing)
             {
                 MapChecker.CheckDir checkDir = (MapChecker.CheckDir)_padDir;
                 _isBeforeWrong = mapChecker.CheckPadCell(checkDir, mapController.LastTouchIndex, _firstCellState);
             }
        }
    }

    public void OnOxButtonDown()
    {
        if (mapController.CurControllState == MapController.ControllState.Pad)
        {
            // Acts only in pad mode. It records the cursor cell's state first, then clears any
            // stop left from the previous hold and marks the cell.
            _firstCellState = mapChecker.GetCellState(mapController.LastTouchIndex.x, mapController.LastTouchIndex.y);
            _isBeforeWrong = false;
            CheckCell();
        }
    }
}
