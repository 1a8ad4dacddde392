using UnityEngine;

/// <summary>
/// One grid cell: its fixed index, its mark state, and its pooled cross object, if any.
/// </summary>
public class MapCell
{
	// 맵 한칸이 가지는 인덱스 값과 State를 가짐
	public Vector2Int Index { get; private set; }
	public CellState State { get; set; }
	public PoolableObject Cross { get; set; }

	public MapCell(Vector2Int index)
	{
		Index = index;
		State = CellState.None;
		Cross = null;
	}

	public void DisposeCross()
	{
		// Cross must be set before this is called.
		Cross.Dispose();
		Cross = null;
	}

	public enum CellState
	{ 
		None = 0, //아무것도 없는 상태
		ColorMark, //색칠
		CrossMark, //엑스마크표시
		/// <summary>
		/// Set only by the auto check for a fill outside the answer; a Wrong cell is locked.
		/// </summary>
		Wrong
	}
}
