/*
 * Holds the clues for one row or column. AddLogicHint spawns one LogicHint per expected run. Each
 * check compares those runs with the runs marked on the board and highlights the clues that match.
 * It returns a change to the controller's count of unfinished lines: -1 when the line becomes
 * complete, 1 when it stops being complete, otherwise 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogicHintGroup : MonoBehaviour
{
	[SerializeField]
	private LogicHint pf_logicHint;
	[SerializeField]
	private Image _image;
	[SerializeField]
	private bool isRow;
	public Transform parent;

	/// <summary>
	/// Both colors are built from three components, so their alpha is 1, and assigning either one
	/// makes the background visible again.
	/// </summary>
	private readonly Color HIGHLIGHT_COLOR = new Color(182 / 255f, 101 / 255f, 90 / 255f);
	private readonly Color BASIC_COLOR = new Color(211 / 255f, 149 / 255f, 139 / 255f);

	private List<LogicHint> logicHints = new List<LogicHint>();

	public bool IsCompleted { get; private set; } = false;

	//Init
	public int AddLogicHint(List<LogicHintInfo> logicHintInfos)
	{
		// Returns 0 for an empty line, which the controller passes as a single (0,0) entry; that
		// line is complete from the start. Any other line returns 1, adding one unfinished line.
		for (int i = 0; i < logicHintInfos.Count; i++)
		{
			LogicHint newLogicHint = Instantiate(pf_logicHint, transform);
			newLogicHint.Init(logicHintInfos[i], isRow, MonoSingleton<Picross.MapMgr>.Instance.CurMapData.DATA_RECT.size);
			logicHints.Add(newLogicHint);
		}
		//빈 줄의 경우
		if (logicHintInfos.Count == 1)
		{
			if (logicHintInfos[0].Length == 0)
			{
				logicHints[0].ChangeColor(true);
				IsCompleted = true;
				return 0;
			}
		}
		return 1;
	} //() : 초기 로직힌트 추가
	public int AutoCheckLogicHints(List<LogicHintInfo> logicHintInfos)
	{
		bool isChecked = true;
		var j = 0;
		var i = 0;
		// Two-pointer walk: a clue counts only if a marked run starts at the same index and has
		// the same length. Column lists come in descending start order, so on a start mismatch the
		// pointer that advances is the opposite of the row case.
		while (j < logicHints.Count && i < logicHintInfos.Count)
		{
			var hintInfo = logicHints[j]._logicHintInfo;
			var markInfo = logicHintInfos[i];
			if (hintInfo.StartIndex == markInfo.StartIndex)
			{
				if (hintInfo.Length == markInfo.Length)
				{
					logicHints[j].ChangeColor(true);
				}
				else
				{
					isChecked = false;
				}
				j++;
				i++;
			}
			else
			{
				if (hintInfo.StartIndex > markInfo.StartIndex)
				{
					if (isRow)
						i++;
					else
						j++;
				}
				else
				{
					if (isRow)
						j++;
					else
						i++;
				}
				isChecked = false;
			}
		}
		//색칠한 갯수가 다를 경우 체크되지 않음 완성되지 않음 처리
		if (logicHintInfos.Count != logicHints.Count)
		{
			isChecked = false;
		}

		// Auto mode never reverts completion, so it returns -1 once and 0 on every later call.
		if (IsCompleted == false && isChecked == true)
		{
			IsCompleted = true;
			ImageAlphaChange(0);
			return -1;
		}
		return 0;
	} //() : 자동 체크 옵션일 때 로직힌트 체크
	public int NotAutoCheckLogicHints(List<LogicHintInfo> logicHintInfos)
	{
		int matchingCount = 0;
		bool[] checkArray = new bool[logicHints.Count];
		int j = 0;
		// Greedy in-order match by length only, ignoring positions. Example: clues 2,1 and marked
		// runs 1,2,1. The first run skips clue 2 and matches clue 1, which leaves no clues for the
		// later runs, so 1 of 2 match.
		for (int i = 0; i < logicHintInfos.Count; i++)
		{
			for (int k = j; k < logicHints.Count; k++)
			{
				if (logicHintInfos[i].Length == logicHints[k]._logicHintInfo.Length)
				{
					matchingCount++;
					checkArray[k] = true;
					j = k + 1;
					break;
				}
			}
		}

		for (int i = 0; i < checkArray.Length; i++)
		{
			logicHints[i].ChangeColor(checkArray[i]);
		}

		bool isChecked = true;   
		if (matchingCount != logicHints.Count)
		{
			isChecked = false;
		}

		if (IsCompleted == false)
		{
			if (isChecked == true)
			{
				IsCompleted = true;
				ImageAlphaChange(0);
				return -1;
			}
			return 0;
		}
		else
		{
			if (isChecked == false)
			{
				IsCompleted = false;
				ImageAlphaChange(1);
				return 1;
			}
			return 0;
		}
	} //() : 자동 체크 옵션이 아닐 때 로직힌트 체크

	public void ImageAlphaChange(float alpha)
	{
		_image.SetAlpha(alpha);
	}
	public void ChangeColor(bool isHighlight)
	{
		_image.color = isHighlight ? HIGHLIGHT_COLOR : BASIC_COLOR;
		// Assigning the color restores full alpha, so a completed line is hidden again.
		if (IsCompleted == true)
		{
			ImageAlphaChange(0);
		}
	} //(bool) : 로직 힌트 부분 색 변경
	public void LogicHintChangeScale(Vector3 scale)
	{
		foreach (var logic in logicHints)
		{
			logic.transform.localScale = scale;
		}
	} //(Vector3) : 확대 축소중 로직 힌트들의 스케일 변경
}
