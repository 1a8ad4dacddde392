/*
 * Turns a press and drag on the map into a straight run of cells that starts at the first cell
 * touched and snaps to whichever axis the drag has moved further along. While the button is held,
 * a highlight rectangle and a cell count follow the drag. Dragging outside the map slides the map
 * and extends the run from the edge. On release, MapChecker marks the run if
 * mapRenderer.UseTouchCheck allows the last position, and control returns to idle. A second finger
 * hands control to Zoom when zoom is enabled.
 */
using UnityEngine;

public class TouchController : Controller
{
    [SerializeField] private MapController mapController;
    [SerializeField] private MapRenderer mapRenderer;

    [SerializeField] private MapChecker mapChecker;

    [SerializeField] private ZoomController zoomController;

    [SerializeField] private LogicHintGroupController logicController;

    [SerializeField] private SelectCellsCount selectCellsCount;

    Vector2Int _firstTouchIndex;
    Vector2 _lastTouchPos;

    Camera mainCam;

    void Start()
    {
        mainCam = Camera.main;
    }

    /// <summary>
    /// The touch ends on the first frame the button is seen up, so the release is handled there.
    /// </summary>
    public override void ControlUpdate()
    {
        //인식한 터치가 있을 때
        if (Input.GetMouseButton(0))
        {
            TouchingUpdate();
        }
        else
        {
            EndTouch();
        }

        //줌 컨트롤러로
        if(MonoSingleton<SettingMgr>.Instance.UseZoom && Input.touchCount>1)
        {
            // With two touches the drag is dropped without marking: OffControl hides the
            // highlight, and Zoom takes over.
            OffControl();
            mapController.ChangeControllState(MapController.ControllState.Zoom);
        }
    }

    public override void OffControl()
    {
        //하이라이트 이미지 비활성화
        mapRenderer.highlightCellImage.gameObject.SetActive(false);
        selectCellsCount.gameObject.SetActive(false);

        //로직 라인 체크
        logicController.ChangeLogicGroupColor(mapController.LastTouchIndex.x, mapController.LastTouchIndex.y, false);
    }

    public override void OnControl()
    {
        // Records the first cell from the pointer, which stays one end of every run until the next
        // touch. MapController only enters this state from a press that overlaps the map.
        _lastTouchPos = Input.mousePosition;
        _firstTouchIndex = mapRenderer.PointToCellIndex(_lastTouchPos);
        // During a drag, LastTouchIndex serves as the moving end of the run.
        mapController.LastTouchIndex = _firstTouchIndex;
        mapRenderer.highlightCellImage.gameObject.SetActive(true);
        selectCellsCount.gameObject.SetActive(true);
    }

    private void TouchingUpdate()
    {
        Vector2 touchPos = Input.mousePosition;
        //맵의 바깥목을 찍었을 경우(드래그하여 맵으로 되돌아올 때 이전 인덱스 유지되도록)
        if (!mapRenderer.OverlapPoint(touchPos))
        {
            DragMove(touchPos);
        }
        else
        {
            //기준 인덱스
            Vector2Int nowTouchIndex = mapRenderer.PointToCellIndex(touchPos);

            // Snaps to the dominant axis. From (2,3) toward (6,4), x moved 4 and y moved 1, so the
            // end becomes (6,3). A tie keeps the column and gives a vertical run.
            if (Mathf.Abs(nowTouchIndex.x - _firstTouchIndex.x) > Mathf.Abs(nowTouchIndex.y - _firstTouchIndex.y))
            {
                nowTouchIndex.y = _firstTouchIndex.y;
            }
            else
            {
                nowTouchIndex.x = _firstTouchIndex.x;
            }

            // The previous end is kept so that its row and column highlight can be cleared.
            Vector2Int pastTouchIndex = mapController.LastTouchIndex;
            mapController.LastTouchIndex = nowTouchIndex;

            SetHighlightImage(pastTouchIndex, nowTouchIndex);
        }

        // Stores the raw position even when it lies outside the map; EndTouch passes it to
        // UseTouchCheck.
        _lastTouchPos = touchPos;
    }

    private void EndTouch()
    {
        //체크 가능한 상태일 때(체크 중지 버튼 비활성화 시에만 false)
        if (mapRenderer.UseTouchCheck(_lastTouchPos))
        {
            // Direction and length come from the final end relative to the first cell. A single
            // cell gives Down with length 1.
            MapChecker.CheckDir checkDir = DirAndLengthCalculator(mapController.LastTouchIndex, out int length);
            mapChecker.CheckTouchCells(checkDir, _firstTouchIndex, length);
        }

        OffControl();
        // Idle again, so the next press on the map re-enters touch mode through MapController.
        mapController.ChangeControllState(MapController.ControllState.None);
    }

    MapChecker.CheckDir DirAndLengthCalculator(Vector2Int lastTouchIndex, out int length)
    {
        // Horizontal when the columns differ, vertical otherwise. The length counts both ends, so
        // x=2 to x=6 is Right with 5. Up means a larger y index.
        if (lastTouchIndex.x != _firstTouchIndex.x)
        {
            if (lastTouchIndex.x > _firstTouchIndex.x)
            {
                length = (lastTouchIndex.x - _firstTouchIndex.x) + 1;
                return MapChecker.CheckDir.Right; 
            }
            length = (_firstTouchIndex.x - lastTouchIndex.x) + 1;
            return MapChecker.CheckDir.Left;
        }
        else
        {
            if (lastTouchIndex.y > _firstTouchIndex.y)
            {
                length = (lastTouchIndex.y - _firstTouchIndex.y) + 1;
                return MapChecker.CheckDir.Up;
            }
            length = (_firstTouchIndex.y - lastTouchIndex.y) + 1;
            return MapChecker.CheckDir.Down;
        }
    }

    private void SetHighlightImage(Vector2Int prevTouchIndex, Vector2Int lastTouchIndex)
    {
        // Vector2Int.Min takes the smaller x and y separately. Since the run lies on one axis,
        // this gives the run's low end, where the highlight is placed.
        Vector2Int smallIndex = Vector2Int.Min(_firstTouchIndex, lastTouchIndex);
        Vector3 smallCellPos = mapRenderer.GetCellPos(smallIndex.x, smallIndex.y);

        MapChecker.CheckDir checkDir = DirAndLengthCalculator(lastTouchIndex, out int length);

        // The highlight is length cells along the run and one cell across it; a 5-cell horizontal
        // run is 5×CellSize by CellSize.
        Vector2 highlightSize = Vector2.one * (length * mapRenderer.CellSize);
        if (checkDir == MapChecker.CheckDir.Left|| checkDir == MapChecker.CheckDir.Right)
        {
            highlightSize.y = mapRenderer.CellSize;
        }
        else
        {
            highlightSize.x = mapRenderer.CellSize;
        }

        mapRenderer.highlightCellImage.localPosition = smallCellPos;
        mapRenderer.highlightCellImage.sizeDelta = highlightSize;

        //로직 라인 체크
        logicController.ChangeLogicGroupColor(prevTouchIndex.x, prevTouchIndex.y, false);
        logicController.ChangeLogicGroupColor(lastTouchIndex.x, lastTouchIndex.y, true);

        // The count label follows the raw pointer, which may be outside the map during a slide.
        selectCellsCount.SetPosition(Input.mousePosition);
        selectCellsCount.SetText(length);
    }

    /// <summary>
    /// Runs while the pointer is outside the map. It clamps the pointer onto the map's screen
    /// rectangle to find an edge cell, and steps one more index toward the pointer when that cell
    /// does not reach the edge. It then slides the map opposite to the side the pointer left by.
    /// </summary>
    private void DragMove(Vector2 touchPos)
    {
        //실제 MapMover의 위치
        Vector2 touchWorldPos = mainCam.ScreenToWorldPoint(touchPos);

        Vector2 moveDir = Vector2.zero;

        //맵의 겉면 좌표
        var bounds = mapRenderer.GetBounds();

        // The bounds corners are converted to screen space so that the pointer can be clamped in
        // pixels.
        Vector2 mapMin = mainCam.WorldToScreenPoint(bounds.min);
        Vector2 mapMax = mainCam.WorldToScreenPoint(bounds.max);

        //맵 바깥을 못넘어가게 하기
        touchPos = new Vector2(Mathf.Clamp(touchPos.x, mapMin.x, mapMax.x), Mathf.Clamp(touchPos.y, mapMin.y, mapMax.y));

        //기준 인덱스
        Vector2Int nowTouchIndex = mapRenderer.PointToCellIndex(touchPos);

        Bounds checkedCellBounds = mapChecker.GetCellBounds(nowTouchIndex.x, nowTouchIndex.y);

        Vector2 cellMin = mainCam.WorldToScreenPoint(checkedCellBounds.min);
        Vector2 cellMax = mainCam.WorldToScreenPoint(checkedCellBounds.max);

        // << 화면 밖 x 좌표 인식 >>
        if (touchWorldPos.x > bounds.max.x)
        {
            //이동 방향 계산
            moveDir.x += -1;

            //마지막 인덱스가 마우스 위치에서 벗어나는 것 방지
            if (cellMax.x < mapMax.x)
            {
                nowTouchIndex.x++;
            }
        }
        else if (touchWorldPos.x < bounds.min.x)
        {
            moveDir.x += 1;

            if (cellMin.x > mapMin.x)
            {
                nowTouchIndex.x--;
            }
        }

        // << 화면 밖 y 값 인식 >>
        if (touchWorldPos.y > bounds.max.y)
        {
            moveDir.y += -1;

            if (cellMax.y < mapMax.y)
            {
                nowTouchIndex.y++;
            }
        }
        else if (touchWorldPos.y < bounds.min.y)
        {
            moveDir.y += 1;

            if (cellMin.y > mapMin.y)
            {
                nowTouchIndex.y--;
            }
        }

        // Keeps the stepped index inside the grid, from 0 to MaxCellCount-1 on both axes.
        nowTouchIndex.Clamp(Vector2Int.zero, new Vector2Int(mapRenderer.MaxCellCount - 1, mapRenderer.MaxCellCount - 1));

        // Uses the same axis snapping as TouchingUpdate.
        if (Mathf.Abs(nowTouchIndex.x - _firstTouchIndex.x) > Mathf.Abs(nowTouchIndex.y - _firstTouchIndex.y))
        {
            nowTouchIndex.y = _firstTouchIndex.y;
        }
        else
        {
            nowTouchIndex.x = _firstTouchIndex.x;
        }

        Vector2Int pastTouchIndex = mapController.LastTouchIndex;

        SetHighlightImage(pastTouchIndex, nowTouchIndex);

        mapController.LastTouchIndex = nowTouchIndex;

        // The slide is 250 units per second, scaled by frame time. The direction is normalized, so
        // a diagonal exit moves no faster than a straight one.
        float speed = 250f;
        zoomController.MoveSlide(moveDir.normalized * speed * Time.deltaTime);
    }
}
