/*
 * Builds the row and column clue groups for the board and keeps them up to date.
 * CreateLogicHintGroup run-length encodes every column and row of the solution into clue groups
 * and counts the lines that are not empty. The per-line checks encode the player's marks the same
 * way and add each group's returned change to remainLogicGroupCount. When that count reaches zero
 * and the map checker reports no failure, they call Complete. Zoom events rescale the clue holders
 * and pin their position so the clues follow the board along one axis only.
 */
using System.Collections.Generic;
using Picross;
using UnityEngine;

public class LogicHintGroupController : MonoBehaviour
{
	[SerializeField]
	private GameObject pf_rowLogicHintGroup;
	[SerializeField]
	private GameObject pf_colLogicHintGroup;

	[SerializeField]
	private RectTransform rowHolder;
	[SerializeField]
	private RectTransform colHolder;
	[SerializeField]
	private RectTransform rowLogicCanvas;
	[SerializeField]
	private RectTransform colLogicCanvas;

	[SerializeField]
	private MapRenderer mapRenderer;
	[SerializeField]
	private MapChecker mapChecker;
	[SerializeField]
	private ZoomController zoomController;
	[SerializeField]
	private GraduationController rowGraduationController;
	[SerializeField]
	private GraduationController colGraduationController;

	private LogicHintGroup[] _rowLogicHintGroups;
	private LogicHintGroup[] _colLogicHintGroups;
	/// <summary>
	/// Number of lines whose clues are not yet satisfied. It starts as the count of non-empty lines
	/// and changes by each check's return value.
	/// </summary>
	private int remainLogicGroupCount;

	private Vector2 _startPos;
	public bool IsComplete { get; private set; }

	void Start()
	{
		// Fixed reference for the position pins applied on every zoom move.
		_startPos = transform.position + new Vector3(-2, 2);
		if (zoomController != null)
		{
			zoomController.OnChangedScale += RowHintGroupChangeScale;
			zoomController.OnChangedScale += ColHintGroupChangeScale;
			zoomController.OnMove += RowHintGroupChangePos;
			zoomController.OnMove += ColHintGroupChangePos;
		}
	}

	public void CreateLogicHintGroup()
	{
		// The board is square: the same count sizes both the columns and the rows.
		int count = mapRenderer.MaxCellCount;
		float size = mapRenderer.CellSize;
		Vector3 scale = mapRenderer.CellScale;
		// Create Col
		_colLogicHintGroups = new LogicHintGroup[count];
		for (int x = 0; x < count; x++)
		{
			GameObject col = Instantiate(pf_colLogicHintGroup, colLogicCanvas);
			col.transform.localPosition = new Vector3(size * x, 0);
			col.transform.localScale = scale;
			_colLogicHintGroups[x] = col.GetComponentInChildren<LogicHintGroup>();
			_colLogicHintGroups[x].parent = col.transform;
			var check = _colLogicHintGroups[x].AddLogicHint(CreateColLogicInfo(x, mapRenderer.IsColorPixel));
			// An empty line needs no input. It is auto-filled through the map checker when that
			// setting is on, its background is hidden, and it is left out of the remaining count.
			if (check == 0)
			{
				if (MonoSingleton<SettingMgr>.Instance.UseAutoFill)
				{
					mapChecker.ColAutoFill(x);
				}
				_colLogicHintGroups[x].ImageAlphaChange(0);
			}
			else
			{
				remainLogicGroupCount += check;
			}

			// Graduation labels go at every fifth line except the first and last. On a 15-cell
			// board x = 4 gives label 5, x = 9 gives 10, and x = 14 is skipped as the last line.
			if (x != 0 && x != count - 1 && (x + 1) % 5 == 0)
			{
				colGraduationController.AddGraduation(new Vector3(size * (x + 1), -GraduationController.START_POS), (x + 1).ToString());
			}
		}

		// Create Row
		_rowLogicHintGroups = new LogicHintGroup[count];
		for (int y = 0; y < count; y++)
		{
			var row = Instantiate(pf_rowLogicHintGroup, rowLogicCanvas);
			// Rows are laid out downward: the last row sits at 0 and row 0 at -(count - 1) * size.
			row.transform.localPosition = new Vector3(0, size * (y - (count - 1)));
			row.transform.localScale = scale;
			_rowLogicHintGroups[y] = row.GetComponentInChildren<LogicHintGroup>();
			_rowLogicHintGroups[y].parent = row.transform;
			var check = _rowLogicHintGroups[y].AddLogicHint(CreateRowLogicInfo(y, mapRenderer.IsColorPixel));
			if (check == 0)
			{
				if (MonoSingleton<SettingMgr>.Instance.UseAutoFill)
				{
					mapChecker.RowAutoFill(y);
				}
				_rowLogicHintGroups[y].ImageAlphaChange(0);
			}
			else
			{
				remainLogicGroupCount += check;
			}

			if (y != 0 && y != count - 1 && (y + 1) % 5 == 0)
			{
				rowGraduationController.AddGraduation(new Vector3(GraduationController.START_POS, size * -(y + 1)), (y + 1).ToString());
			}
		}
	} //() : 로직힌트 프리팹 생성 및 관련 기능 할당

	/// <summary>
	/// Run-length encodes row y from left to right into (start, length) pairs using the cell test
	/// it is passed. The same code therefore builds both the solution clues and the player's marked
	/// runs. Example: filled, filled, empty, filled gives (0,2) and (3,1). A row with no filled
	/// cells yields the single (0,0) entry that AddLogicHint treats as an empty line.
	/// </summary>
	private List<LogicHintInfo> CreateRowLogicInfo(int y, CellChecker cellChecker)
	{
		List<LogicHintInfo> logicHintInfos = new List<LogicHintInfo>();

		int mapSize = mapRenderer.MaxCellCount;
		int startIndex = -1;
		int length = 0;

		for (int x = 0; x < mapSize; x++)
		{
			if (cellChecker(x, y) == true)
			{
				if (startIndex != -1)
				{
					length++;
				}
				else
				{
					startIndex = x;
					length = 1;
				}
			}
			else
			{
				if (startIndex != -1)
				{
					logicHintInfos.Add(new LogicHintInfo(startIndex, length));

					startIndex = -1;
					length = 0;
				}
			}
		}

		if (startIndex != -1)
		{
			logicHintInfos.Add(new LogicHintInfo(startIndex, length));
		}

		if (logicHintInfos.Count == 0)
		{
			logicHintInfos.Add(new LogicHintInfo(0, 0));
		}

		return logicHintInfos;
	} //(int, CellChecker) : 해당하는 행의 로직힌트의 데이터 정보를 리스트로 반환
	private List<LogicHintInfo> CreateColLogicInfo(int x, CellChecker cellChecker)
	{
		List<LogicHintInfo> logicHintInfos = new List<LogicHintInfo>();

		int mapSize = mapRenderer.MaxCellCount;
		int startIndex = -1;
		int length = 0;

		//로직 힌트는 맨 아래에서 부터 카운트 (맵의 데이터와는 반대 방향)
		for (int y = mapSize - 1; y >= 0; y--)
		{
			if (cellChecker(x, y) == true)
			{
				if (startIndex != -1)
				{
					length++;
				}
				else
				{
					// startIndex is the bottom-most cell of each run, so the list comes out in
					// descending start order, which the column branch of the auto check relies on.
					startIndex = y;
					length = 1;
				}
			}
			else
			{
				if (startIndex != -1)
				{
					logicHintInfos.Add(new LogicHintInfo(startIndex, length));

					startIndex = -1;
					length = 0;
				}
			}
		}

		if (startIndex != -1)
		{
			logicHintInfos.Add(new LogicHintInfo(startIndex, length));
		}

		if (logicHintInfos.Count == 0)
		{
			logicHintInfos.Add(new LogicHintInfo(0, 0));
		}

		return logicHintInfos;
	} //(int, CellChecker) : 해당하는 열의 로직힌트의 데이터 정보를 리스트로 반환

	public void RowHintGroupCheck(int y, CellChecker cellChecker, bool useAutoFill = true)
	{
		int remainChange;
		// With auto check on, clues must match by exact position; otherwise they match by length
		// only.
		if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
		{
			remainChange = _rowLogicHintGroups[y].AutoCheckLogicHints(CreateRowLogicInfo(y, cellChecker));
		}
		else
		{
			remainChange = _rowLogicHintGroups[y].NotAutoCheckLogicHints(CreateRowLogicInfo(y, cellChecker));
		}
		remainLogicGroupCount += remainChange;
		// Auto-fill runs only when the line has just become complete, and callers can turn it off
		// through useAutoFill.
		if (remainChange == -1)
		{
			if (useAutoFill == true)
			{
				if (MonoSingleton<SettingMgr>.Instance.UseAutoFill)
				{
					mapChecker.RowAutoFill(y);
				}
			}
		}

		// IsComplete keeps Complete from running twice, and a failed map never completes.
		if (mapChecker.IsFail == false && IsComplete == false)
		{
			if (remainLogicGroupCount == 0)
			{
				Complete();
			}
		}
	} //(int, CellChecker, bool) : 한 줄의 열, 행 로직힌트 체크
	public void ColHintGroupCheck(int x, CellChecker cellChecker, bool useAutoFill = true)
	{
		int remainChange;
		if (MonoSingleton<SettingMgr>.Instance.UseAutoCheck)
		{
			remainChange = _colLogicHintGroups[x].AutoCheckLogicHints(CreateColLogicInfo(x, cellChecker));
		}
		else
		{
			remainChange = _colLogicHintGroups[x].NotAutoCheckLogicHints(CreateColLogicInfo(x, cellChecker));
		}
		remainLogicGroupCount += remainChange;
		if (remainChange == -1)
		{
			if (useAutoFill == true)
			{
				if (MonoSingleton<SettingMgr>.Instance.UseAutoFill)
				{
					mapChecker.ColAutoFill(x);
				}
			}
		}

		if (mapChecker.IsFail == false && IsComplete == false)
		{
			if (remainLogicGroupCount == 0)
			{
				Complete();
			}
		}
	} //(int, CellChecker, bool) : 한 줄의 열, 행 로직힌트 체크
	/// <summary>
	/// Rechecks every column and then every row, each with auto-fill allowed.
	/// </summary>
	public void AllHintGroupCheck(CellChecker cellChecker)
	{
		for (int i = 0; i < _colLogicHintGroups.Length; i++)
		{
			ColHintGroupCheck(i, cellChecker);
		}
		for (int i = 0; i < _rowLogicHintGroups.Length; i++)
		{
			RowHintGroupCheck(i, cellChecker);
		}
	} //(CellChecker) : 모든 열, 행 로직힌트 체크

	#region 맵 확대, 축소 기능(Event)
	/// <summary>
	/// At scale 2 the holder's x scale becomes 0.5, and each clue and graduation label gets y scale
	/// 0.5. The column handler mirrors this on the other axis.
	/// </summary>
	private void RowHintGroupChangeScale(float scale)
	{
		rowHolder.localScale = new Vector3(1 / scale, 1);

		Vector3 scaleChange = new Vector3(1, 1 / scale);
		foreach (var logicHintGroup in _rowLogicHintGroups)
		{
			logicHintGroup.LogicHintChangeScale(scaleChange);
		}
		rowGraduationController.SetChildsScale(scaleChange);
	}
	private void ColHintGroupChangeScale(float scale)
	{
		//그래프 보이기 안보이기 합성 성능을 위해 스케일이 1 이하가 되면 끄고 1 초과가 되면 키기
		SetActiveGraduationController(scale > 1f);

		colHolder.localScale = new Vector3(1, 1 / scale);

		Vector3 scaleChange = new Vector3(1 / scale, 1);
		foreach (var logicHintGroup in _colLogicHintGroups)
		{
			logicHintGroup.LogicHintChangeScale(scaleChange);
		}
		colGraduationController.SetChildsScale(scaleChange);
	}

	private void RowHintGroupChangePos()
	{
		// Pins the row holder's x to the start position so zoom moves shift row clues only
		// vertically; ColHintGroupChangePos pins y in the same way.
		Vector3 pos = rowHolder.transform.position;
		pos.x = _startPos.x;
		rowHolder.transform.position = pos;
	}
	private void ColHintGroupChangePos()
	{
		Vector3 pos = colHolder.transform.position;
		pos.y = _startPos.y;
		colHolder.transform.position = pos;
	}

	private void SetActiveGraduationController(bool active)
	{
		rowGraduationController.gameObject.SetActive(active);
		colGraduationController.gameObject.SetActive(active);
	}
	#endregion
	private void Complete()
	{
		// Set first, so later checks in the same pass skip Complete.
		IsComplete = true;
		// Completion is saved only the first time this map is solved. The saved in-progress map is
		// deleted and the complete scene loaded on every completion.
		if (MonoSingleton<MapMgr>.Instance.CurMapData.IsCompleted == false)
		{
			MonoSingleton<MapMgr>.Instance.IsCurMapComplete = true;
			MonoSingleton<MapMgr>.Instance.SaveCompleteData(MonoSingleton<MapMgr>.Instance.CurMapData.NUMBER);
		}
		MonoSingleton<SettingMgr>.Instance.SetNotFirstPlay();
		MonoSingleton<MapMgr>.Instance.DeleteSavedMap();
		MonoSingleton<SceneMgr>.Instance.LoadCompleteScene();
	} //() : 완성후 완성 처리 및 씬 교체
	public void ChangeLogicGroupColor(int x, int y, bool isHighlight)
	{
		// Highlights the column and row group backgrounds that cross cell (x, y); completed groups
		// stay hidden.
		_colLogicHintGroups[x].ChangeColor(isHighlight);
		_rowLogicHintGroups[y].ChangeColor(isHighlight);
	}
	/// <summary>
	/// Tells whether cell (x, y) counts as filled for run encoding.
	/// </summary>
	public delegate bool CellChecker(int x, int y);
}
