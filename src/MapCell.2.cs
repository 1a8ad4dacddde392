using UnityEngine;

/// <summary>
/// 맵 셀 클래스
/// </summary>
public class MapCell
{
    public enum CellState
    {
        None = 0, //아무것도 없는 상태
        ColorMark, //색칠
        CrossMark, //엑스마크표시
        /// <summary>
        /// Set only by the auto check for a fill outside the answer; a Wrong cell is locked.
        /// </summary>
        Wrong,
    }

    public CellState State { get; set; }

    public PoolableObject Cross { get; set; }

    public MapCell(Vector2Int pos)
    {
        State = CellState.None;
        Cross = null;
    }

    /// <summary>
    /// Only valid while a cross exists; on a cell with no cross, Cross is null and the call throws.
    /// </summary>
    public void DisposeCross()
    {
        Cross.Dispose();
        Cross = null;
    }
}
