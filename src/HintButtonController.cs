using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintButtonController : MonoBehaviour
{
    [SerializeField] private MapRenderer mapRenderer;
    [SerializeField] private MapChecker mapChecker;
    [SerializeField] private LogicHintGroupController logicController;
    [SerializeField] private Button hintButton;
    [SerializeField] private Text hintText;

    int checkCellCount;

    public int RemainedHintCount { get; set; }

    private void Awake()
    {
        // Each board starts with 3 hints; a hint press uses one regardless of how many cells it
        // fixes.
        RemainedHintCount = 3;
    }

    public void Init()
    {
        // Cells fixed per hint depend on board size: up to 10 → 2, up to 15 → 4, larger → 5.
        int size = mapRenderer.MaxCellCount;
        if (size <= 10)
        {
            checkCellCount = 2;
        }
        else if (size <= 15)
        {
            checkCellCount = 4;
        }
        else
        {
            checkCellCount = 5;
        }

        SetUI();
    }

    public void UseHint()
    {
        if (RemainedHintCount <= 0)
        {
            return;
        }

        //체크해야 하는 셀중 빈 공간, 잘못 기재되어 있는 것 찾기
        List<CellMotionInfo> unsolvedCells = new List<CellMotionInfo>();
        for (int y = 0; y < mapRenderer.MaxCellCount; y++)
        {
            for (int x = 0; x < mapRenderer.MaxCellCount; x++)
            {
                //색칠해야 할 칸인 경우
                if (mapRenderer.IsColorPixel(x, y))
                {
                    MapCell.CellState curState = mapChecker.GetCellState(x, y);
                    //빈칸이라면
                    if(curState == MapCell.CellState.None)
                    {
                        unsolvedCells.Add(new CellMotionInfo(x, y, curState, MapCell.CellState.ColorMark));
                    }
                    //엑스로 체크한 셀이라면
                    else if(curState == MapCell.CellState.CrossMark)
                    {
                        unsolvedCells.Add(new CellMotionInfo(x, y, curState, MapCell.CellState.ColorMark));
                    }
                }
                else if(!MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
                {
                    MapCell.CellState curState = mapChecker.GetCellState(x, y);
                    if(curState == MapCell.CellState.ColorMark)
                    {
                        unsolvedCells.Add(new CellMotionInfo(x, y, curState, MapCell.CellState.CrossMark));
                    }
                }
            }
        }

        //힌트 사용할 개수 만큼 반복
        for (int i = 0; i < checkCellCount; i++)
        {
            //남은 칸이 없다면
            if(unsolvedCells.Count == 0)
            {
                //첫번째 칸 작업부터 인덱스 없음으로 끝난거면 리턴
                if(i==0)
                {
                    return;
                }
                break;
            }

            // Counted before the first cell changes, so the cells' saves keep the new count.
            if (i == 0) RemainedHintCount--;

            int index = UnityEngine.Random.Range(0, unsolvedCells.Count);
            CellMotionInfo data = unsolvedCells[index];
            unsolvedCells.RemoveAt(index);

            //상태 수정
            mapChecker.HintChangeCellState(data.IndexX, data.IndexY, data.NextState);
            //맞게 색칠 한 셀이라면 해당 라인 체크
            logicController.RowHintGroupCheck(data.IndexY, mapChecker.IsColorMarkedCell,true);
            //라인 체크
            logicController.ColHintGroupCheck(data.IndexX, mapChecker.IsColorMarkedCell, true);
        }

        mapRenderer.TextureApply();
        // Texture, count text and sound are updated once per press, after all the cells have changed.
        SetUI();
        MonoSingleton<SoundMgr>.Instance.PlayEfx("hint");
    }

    private void SetUI()
    {
        hintText.text = RemainedHintCount.ToString();

        if (RemainedHintCount == 0)
        {
            hintButton.interactable = false;
        }
    }
}
