using Picross;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
/// <summary>
/// Owns the per-cell mark state, applies every fill or cross, charges a life for a wrong fill under
/// auto check, and saves each change as it happens.
/// </summary>
public class MapChecker : MonoBehaviour
{
    public enum CheckDir
    {
        Left,
        Right,
        Down,
        Up
    }

    [SerializeField] private MapRenderer mapRenderer;  //맵 렌더러 컴포넌트 참조 변수
    [SerializeField] private CrossMaker crossMaker; //X마크 생성 컴포넌트 참조 변수
    [SerializeField] private LogicHintGroupController logicController; //유추가능한 힌트 그룹 컨트롤러 컴포넌트 참조 변수

    [SerializeField] private ButtonPressChecker oButtonPressChecker; // O버튼 입력 체커

    [SerializeField] private ButtonPressChecker xButtonPressChecker; // X버튼 입력 체커

    [SerializeField] private SpriteSwap oButtonSpriteSwap; // O버튼 스프라이트 교체 컴포넌트

    [SerializeField] private SpriteSwap xButtonSpriteSwap; // X버튼 스프라이트 교체 컴포넌트

    [SerializeField] private PadController padController; // 이동 패드 컨트롤러

    [SerializeField] private LifeController lifeController; // 생명 이미지 컨트롤러

    [SerializeField] private UndoController undoController; // 되돌리기 컨트롤러

    [SerializeField] private HintButtonController hintButtonController; // 힌트버튼 컴트롤러

    [SerializeField] private PopUp FailPopUp;

    private MapCell[,] _mapCells; //맵셀 배열

    private List<CellMotionInfo> _motions = new List<CellMotionInfo>(); // 셀 움직임 정보 리스트

    private Vector2 _halfCellPos; // 셀의 1/2 위치값

    public bool IsFail { get; set; }

    private XmlNode _saveNode;

    //유저가 칼라 마크인지
    private bool IsColorMark = true;

    private void Start()
    {
        // Subscribed before anything else so a reward granted later can restore the save that Lose
        // deleted.
        lifeController.rewardEvent += BackUpSaveNode;

        mapRenderer.Init();

        // Cells are created only after mapRenderer.Init has set MaxCellCount; the reverse order
        // would build a zero-sized grid.
        CreateMapCells(); //맵셀 배열 생성 함수 호출
        _halfCellPos = Vector2.one * mapRenderer.CellSize * 0.5f;

        #region 이벤트 체크
        oButtonPressChecker.OnPointDownEvent += OnOButtonDown; //O버튼 터치시 발생 이벤트에 O버튼 눌림 함수 추가
        xButtonPressChecker.OnPointDownEvent += OnXButtonDown; //X버튼 터치시 발생 이벤트에 X버튼 눌림 함수 추가
        #endregion

        // Lives, hints and saved cells come before the hint groups: their auto fill of empty lines
        // saves crosses with the current counts, which also marks the map saved.
        var isSaved = MonoSingleton<MapMgr>.Instance.CurMapData.IsSaved;
        if (isSaved)
        {
            LoadSaveData();
        }
        else
        {
            // New puzzles get size / 5 + 1 lives, e.g. a 15-wide map gets 4 and a 10-wide map gets
            // 3.
            var count = MonoSingleton<MapMgr>.Instance.CurMapData.DATA_RECT.size / 5 + 1;

            for (int i = 0; i < count; i++)
            {
                lifeController.AddLife();
            }
        }

        logicController.CreateLogicHintGroup(); //유추가능한 힌트 그룹 생성 함수 호출
        if (isSaved)
        {
            logicController.AllHintGroupCheck(IsColorMarkedCell);
        }
        // The loaded cells and the crosses auto-filled at the start are no stroke, so undo keeps them.
        MotionsClear();

        // The life display is shown only while auto check is on, because lives are lost only then.
        ActiveLifeController(MonoSingleton<SettingMgr>.Instance.UseAutoCheck);

        hintButtonController.Init();
    }

    // 맵셀 배열 생성 함수
    private void CreateMapCells()
    {
        var mapSize = mapRenderer.MaxCellCount;
        _mapCells = new MapCell[mapSize, mapSize];

        for (int y = 0; y < mapSize; y++)
        {
            for (int x = 0; x < mapSize; x++)
            {
                // The array is indexed [y, x], row first; every access in this class keeps that
                // order.
                _mapCells[y, x] = new MapCell(new Vector2Int(x, y));
            }
        }
    }

    public bool IsColorMarkedCell(int x, int y)
    {
        return _mapCells[y, x].State == MapCell.CellState.ColorMark;
    }

    //O 버튼이 눌림
    private void OnOButtonDown()
    {
        //칼라마크 체크 세팅
        IsColorMark = true;

        if (!MonoSingleton<SettingMgr>.Instance.UseOneHandMode)
            padController.OnOxButtonDown();

        //칼라 마크 버튼 스프라이트 변경
        oButtonSpriteSwap.ChangeSprite(IsColorMark);
        xButtonSpriteSwap.ChangeSprite(!IsColorMark);
    }

    //X 버튼이 눌림
    private void OnXButtonDown()
    {
        //칼라마크 체크 세팅
        IsColorMark = false;

        if (!MonoSingleton<SettingMgr>.Instance.UseOneHandMode)
            padController.OnOxButtonDown();

        //칼라 마크 버튼 스프라이트 변경
        oButtonSpriteSwap.ChangeSprite(IsColorMark);
        xButtonSpriteSwap.ChangeSprite(!IsColorMark);
    }

    // 체크 할 셀들을 체크하는 함수
    public void CheckTouchCells(CheckDir checkDir, Vector2Int startIndex, int length)
    {
        // The first cell's state and target state are captured once, so a drag applies the same
        // change to every cell and does not toggle cell by cell.
        var firstCellState = _mapCells[startIndex.y, startIndex.x].State; //최초 놓이는 셀 정보를 기억한다
        var changeState = CalcChangeState(startIndex.x, startIndex.y); //놓이는 셀의 위치와 유저가 칼라 마크인지에 의해 최초 놓이는 셀의 상태값을 계산한다.

        //오른쪽에서 왼쪽 방향으로 체크하면서 셀의 마크 상태를 변경하는 코드
        if (checkDir == CheckDir.Left)
        {
            // Left and Down walk toward index 0 while Right and Up walk upward, so Down means
            // decreasing y, matching the texture's bottom-left origin.
            for (int x = startIndex.x; x >= 0 && length > 0; x--, length--)
            {
                if (!ChangeCellState(x, startIndex.y, firstCellState, changeState))
                {
                    // The column under a failed cell is still rechecked before stopping, because
                    // that cell did change to Wrong.
                    logicController.ColHintGroupCheck(x, IsColorMarkedCell);
                    break;
                }
                logicController.ColHintGroupCheck(x, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
            }
            logicController.RowHintGroupCheck(startIndex.y, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
        }
        //왼쪽에서 오른쪽 방향으로 체크하면서 셀의 마크 상태를 변경하는 코드
        else if (checkDir == CheckDir.Right)
        {
            for (int x = startIndex.x; x < mapRenderer.MaxCellCount && length > 0; x++, length--)
            {
                if (!ChangeCellState(x, startIndex.y, firstCellState, changeState))
                {
                    logicController.ColHintGroupCheck(x, IsColorMarkedCell);
                    break;
                }
                logicController.ColHintGroupCheck(x, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
            }
            logicController.RowHintGroupCheck(startIndex.y, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
        }
        //위에서 아래 방향으로 체크하면서 셀의 마크 상태를 변경하는 코드
        else if (checkDir == CheckDir.Down)
        {
            for (int y = startIndex.y; y >= 0 && length > 0; y--, length--)
            {
                if (!ChangeCellState(startIndex.x, y, firstCellState, changeState))
                {
                    logicController.RowHintGroupCheck(y, IsColorMarkedCell);
                    break;
                }
                logicController.RowHintGroupCheck(y, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
            }
            logicController.ColHintGroupCheck(startIndex.x, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
        }
        //아래에서 위 방향으로 체크하면서 셀의 마크 상태를 변경하는 코드
        else
        {
            for (int y = startIndex.y; y < mapRenderer.MaxCellCount && length > 0; y++, length--)
            {
                if (!ChangeCellState(startIndex.x, y, firstCellState, changeState))
                {
                    logicController.RowHintGroupCheck(y, IsColorMarkedCell);
                    break;
                }
                logicController.RowHintGroupCheck(y, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
            }
            logicController.ColHintGroupCheck(startIndex.x, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
        }

        // Undo history is recorded only without auto check; with auto check on, _motions is never
        // filled.
        if (!MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
        {
            undoController.AddMotions(_motions);
            MotionsClear();
        }

        //텍스쳐 적용
        mapRenderer.TextureApply();
        MonoSingleton<SoundMgr>.Instance.PlayEfx("logicButton");

        // IsFail can be set by any cell in the stroke, so losing is handled once, after the
        // texture is applied.
        if (IsFail)
        {
            Lose();
        }
    }

    //이동패드에서 체크하면서 셀의 마크상태를 변경하는 코드
    public bool CheckPadCell(CheckDir checkDir, Vector2Int index, MapCell.CellState firstCellState)
    {
        var isFail = false;
        var changeState = CalcChangeState(index.x, index.y); //놓이는 셀의 위치와 유저가 칼라 마크인지에 의해 최초 놓이는 셀의 상태값을 계산한다.

        if (!ChangeCellState(index.x, index.y, firstCellState, changeState))
        {
            isFail = true;
        }
        logicController.ColHintGroupCheck(index.x, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크
        logicController.RowHintGroupCheck(index.y, IsColorMarkedCell); //힌트 그룹의 유추 가능 여부를 체크

        if (!MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
        {
            undoController.AddMotions(_motions);
            MotionsClear();
        }


        //텍스쳐 적용
        mapRenderer.TextureApply();

        MonoSingleton<SoundMgr>.Instance.PlayEfx("logicButton");

        if (IsFail)
        {
            Lose();
        }


        // The local isFail reports only this cell's result, while the IsFail property is the
        // game-over flag.
        return isFail;
    }

    //힌트 그룹의 row col이 유추 가능한 그룹일때 해당 힌트 그룹에 대한 셀들을 채우는 메서드
    public void RowAutoFill(int y)
    {
        for (int x = 0; x < mapRenderer.MaxCellCount; x++)
        {
            if (_mapCells[y, x].State == MapCell.CellState.None)
            {
                // Only empty cells are crossed out, so fills and existing crosses in the row are
                // left as they are.
                ChangeCellState(x, y, MapCell.CellState.None, MapCell.CellState.CrossMark);
            }
        }
    }

    public void ColAutoFill(int x)
    {
        for (int y = 0; y < mapRenderer.MaxCellCount; y++)
        {
            if (_mapCells[y, x].State == MapCell.CellState.None)
            {
                ChangeCellState(x, y, MapCell.CellState.None, MapCell.CellState.CrossMark);
            }
        }
    }

    //유저가 칼라 마크인지, 맵 셀의 위치를 변경할때 놓이는 최초 맵 셀의 상태값을 계산하는 함수
    private MapCell.CellState CalcChangeState(int x, int y)
    {
        //undo를 제외한 이동패드버튼이나  손으로 클릭해서 마크를 선택하는 경우라면 처음 놓이는 셀이 nonstate일 것이다.
        //undo를 제외한 이동패드버튼이나 손으로 클릭할때이니 resetCell이라면 호출되지 않아야 한다
        var cellState = _mapCells[y, x].State;
        if (cellState == MapCell.CellState.None)
        {
            if (IsColorMark)
            {
                return MapCell.CellState.ColorMark;
            }
            return MapCell.CellState.CrossMark;
        }
        //처음 놓이는 셀이 colormark인 경우
        else if (cellState == MapCell.CellState.ColorMark)
        {
            // With auto check on, tapping a filled cell in fill mode keeps it filled; any other
            // case on a marked cell targets None (erase).
            if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
            {
                if (IsColorMark)
                    return cellState;

                return MapCell.CellState.None;
            }
            return MapCell.CellState.None;
        }
        else
        {
            //처음 놓이는 셀상태가 cross인 경우
            return MapCell.CellState.None;
        }
    }

    //맵셀 상태를 변경하는 함수
    public bool ChangeCellState(int x, int y, MapCell.CellState firstCellState, MapCell.CellState changeState)
    {
        var isWrong = false;
        var originCellState = _mapCells[y, x].State;
        // Returning true here means the cell is not an error, even though nothing changed, so
        // drags continue through such cells.
        if (changeState == originCellState) return true;//상태변화할필요없으면 리턴
        // A Wrong cell is locked: it can never be erased or re-marked.
        if (originCellState == MapCell.CellState.Wrong) return true;
        if (changeState == MapCell.CellState.None)
        {
            //원래 색칠된 셀을 클릭했다면?
            if (originCellState == MapCell.CellState.ColorMark)
            {
                //체크를 쓰고 있어서 어차피 칼라마크만 체크되는것이기 때문에 지울 수 없으니 리턴
                if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
                {
                    return true;
                }
                //색칠된 칸을 크로스모드로 눌렀다는 이유로 리턴
                else if (!IsColorMark)
                {
                    return true;
                }
                //색칠된 칸을 칼라모드로 다시 누르면 지운다
            }
            else
            {
                //cross로 마킹된 셀을 클릭했다면, 1. 크로스 모드였다면 가능 2. 칼라모드였다면 불가능

                //칼라모드에서는 크로스 마크를 지우지 않는다.
                if (IsColorMark)
                    return true;

                //크로스 마크된 칸을 크로스모드로 눌렀으니 지운다
                _mapCells[y, x].DisposeCross();
            }

            // Reached only when a fill is erased in fill mode without auto check, or a cross is
            // erased in cross mode.
            mapRenderer.SetClearPixel(x, y);

        }
        else if (originCellState == MapCell.CellState.None)
        {
            if (changeState == MapCell.CellState.ColorMark)
            {
                //체크를 쓰는데 정답이 아닌 칸을 색칠
                if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck && !mapRenderer.IsColorPixel(x, y))
                {
                    CreateCross(x, y, Color.red);
                    isWrong = true;
                    MonoSingleton<SoundMgr>.Instance.PlayEfx("wrong");

                    //기회 다 까먹음
                    if (lifeController.LoseLife()) IsFail = true;

                    // The cell is stored as Wrong, not ColorMark, so it is drawn as a red cross
                    // and locked from then on.
                    changeState = MapCell.CellState.Wrong;
                }
                //체크를 쓰는데 본인도 정답 일치
                else if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck && MonoSingleton<SettingMgr>.Instance.UseMapColor)
                {
                    mapRenderer.SetColorPixel(x, y);
                }
                //basic
                else
                {
                    mapRenderer.SetBasicColorPixel(x, y);
                }

            }
            else
            {
                // originCellState is always None on this branch, so this condition never holds.
                if (originCellState == MapCell.CellState.ColorMark)
                {
                    mapRenderer.SetClearPixel(x, y);
                }

                // A red cross is drawn only when the target is Wrong, which happens when a save is
                // loaded.
                var crossColor = changeState == MapCell.CellState.CrossMark ? Color.gray : Color.red;
                CreateCross(x, y, crossColor);
            }
        }
        else
        {
            //이미 마크된 셀은 다른 마크로 바꾸지 않는다
            return true;
        }

        //각 셀 정보를 기억해둔다
        if (!MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
        {
            _motions.Add(new CellMotionInfo(x, y, originCellState, changeState));
        }

        //셀 상태값을 변경
        _mapCells[y, x].State = changeState;

        // Every accepted change is written to the save at once, together with the current hint and
        // life counts.
        SaveMap(x, y);

        // false only for a wrong fill under auto check; every early return above yields true.
        return !isWrong;
    }

    /// <summary>
    /// Hint path: sets the state directly, with no correctness check, no life cost and no undo
    /// record.
    /// </summary>
    public void HintChangeCellState(int x, int y, MapCell.CellState changeState)
    {
        var nowState = GetCellState(x, y);
        if (changeState == MapCell.CellState.ColorMark)
        {
            if (nowState == MapCell.CellState.CrossMark)
                _mapCells[y, x].DisposeCross();

            if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck && MonoSingleton<SettingMgr>.Instance.UseMapColor)
                mapRenderer.SetColorPixel(x, y);
            else mapRenderer.SetBasicColorPixel(x, y);
        }
        else if (changeState == MapCell.CellState.CrossMark)
        {
            if (nowState == MapCell.CellState.ColorMark)
                mapRenderer.SetClearPixel(x, y);
            CreateCross(x, y, Color.gray);
        }
        else
        {
            if (nowState == MapCell.CellState.CrossMark)
            {
                _mapCells[y, x].DisposeCross();
            }
            else if (nowState == MapCell.CellState.ColorMark)
            {
                mapRenderer.SetClearPixel(x, y);
            }
        }

        _mapCells[y, x].State = changeState;
        SaveMap(x, y);
    }

    private void CreateCross(int x, int y, Color crossColor)
    {
        var cross = crossMaker.CreateCross(crossColor);
        // Offset by half a cell so the cross sits on the cell centre instead of its bottom-left
        // corner.
        cross.transform.localPosition = mapRenderer.GetCellPos(x, y) + _halfCellPos;
        cross.transform.localScale = mapRenderer.CellScale;
        _mapCells[y, x].Cross = cross;
    }

    //x, y 위치에 있는 맵셀의 현재 상태를 반환하는 메서드
    public MapCell.CellState GetCellState(int x, int y)
    {
        return _mapCells[y, x].State;
    }

    //기억해둔 셀 정보들을 삭제하는 메서드
    public void MotionsClear()
    {
        _motions.Clear();
    }

    public void Lose()
    {
        MonoSingleton<SoundMgr>.Instance.PlayEfx("game_fail");
        // The save is deleted on loss and kept in _saveNode so a reward can restore it.
        _saveNode = MonoSingleton<MapMgr>.Instance.DeleteSavedMap();
        FailPopUp.OpenPopUp();
    }

    // x, y에 있는 셀의 bounds 값을 구하는 메서드
    public Bounds GetCellBounds(int x, int y)
    {
        var scale = ZoomController.CurScale;
        var leftButtomPos = mapRenderer.GetLeftBottonPos();
        // Scaled by the current zoom so the bounds follow the zoomed map in world space.
        var cellPos = leftButtomPos + (Vector2.one * (mapRenderer.CellSize * scale)) * 0.5f;

        var boundsSize = Vector3.one * (mapRenderer.CellSize * scale);
        var boundsCenter = new Vector3(cellPos.x + x * boundsSize.x, cellPos.y + y * boundsSize.y);
        return new Bounds(boundsCenter, boundsSize);
    }

    //라이프 컨트롤러 on/off 함수
    public void ActiveLifeController(bool value)
    {
        lifeController.gameObject.SetActive(value);
    }

    //세팅에서 체크 설정을 바꿀 경우 그에 따른 맵 상태 변경 함수
    public void ChangeUseAutoCheck()
    {
        // On enabling auto check, each filled cell that is not part of the answer is reset to None
        // and filled again, which turns it into Wrong and costs a life.
        var lastIndex = mapRenderer.MaxCellCount;
        for (int i = 0; i < lastIndex; i++)
        {
            for (int j = 0; j < lastIndex; j++)
            {
                if (_mapCells[i, j].State == MapCell.CellState.ColorMark)
                {
                    if (!mapRenderer.IsColorPixel(j, i))
                    {
                        _mapCells[i, j].State = MapCell.CellState.None;
                        ChangeCellState(j, i, _mapCells[i, j].State, MapCell.CellState.ColorMark);
                    }
                }
            }
        }

        logicController.AllHintGroupCheck(IsColorMarkedCell);

        mapRenderer.TextureApply();

        if (IsFail)
        {
            Lose();
        }
    }


    //색 칠 컬러 설정 바꿀 때 맵 색 바꿈
    public void ChangeUseMapColor()
    {
        var lastIndex = mapRenderer.MaxCellCount;

        System.Action<int, int> act;

        // The picture colours are shown only when both map colour and auto check are on; otherwise
        // fills stay basic grey.
        if (MonoSingleton<SettingMgr>.Instance.UseMapColor && MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
            act = mapRenderer.SetColorPixel;
        else
            act = mapRenderer.SetBasicColorPixel;

        for (int i = 0; i < lastIndex; i++)
        {
            for (int j = 0; j < lastIndex; j++)
            {
                if (_mapCells[i, j].State == MapCell.CellState.ColorMark)
                {
                    act(j, i);
                }
            }
        }

        mapRenderer.TextureApply();
    }

    private void SaveMap(int x, int y)
    {
        // Cells are saved by flat index row by row, e.g. x=3, y=2 on a 15 grid gives 33.
        var idx = (y * mapRenderer.MaxCellCount) + x;
        CellSaveInfo info = new CellSaveInfo(idx, (int)_mapCells[y, x].State);

        MonoSingleton<MapMgr>.Instance.SaveMap(MonoSingleton<MapMgr>.Instance.CurMapData.NUMBER, info, hintButtonController.RemainedHintCount, lifeController.GetLifeCount());
    }

    private void LoadSaveData()
    {
        var lastIndex = mapRenderer.MaxCellCount;
        //저장된 cellInfo가 있으면 로드
        var saveCellInfos = MonoSingleton<MapMgr>.Instance.GetSavedMapCellInfos(out var remainedHint, out var remainedLife);

        hintButtonController.RemainedHintCount = remainedHint;

        for (int i = 0; i < remainedLife; i++)
        {
            lifeController.AddLife();
        }

        for (int i = 0; i < saveCellInfos.Count; i++)
        {
            // Inverse of SaveMap's index: 33 on a 15 grid gives x=3, y=2.
            var x = saveCellInfos[i]._idx % lastIndex;
            var y = saveCellInfos[i]._idx / lastIndex;
            var changeState = (MapCell.CellState)saveCellInfos[i]._state;

            // Replays each saved state from an empty cell; a saved Wrong state draws a red cross
            // without charging a life.
            ChangeCellState(x, y, MapCell.CellState.None, changeState);
        }

        //텍스쳐 적용
        mapRenderer.TextureApply();
    }

    /// <summary>
    /// Runs on a reward: puts back the save removed by Lose, then writes the current hint and life
    /// counts.
    /// </summary>
    private void BackUpSaveNode()
    {
        if (_saveNode != null)
        {
            MonoSingleton<MapMgr>.Instance.AddSavedMap(_saveNode);
        }

        MonoSingleton<MapMgr>.Instance.SaveMap(MonoSingleton<MapMgr>.Instance.CurMapData.NUMBER, hintButtonController.RemainedHintCount, lifeController.GetLifeCount());
    }
}
