/// <summary>
/// Records one cell change: its column, row, and state before and after. MapChecker collects these
/// while auto check is off and passes them to undo.
/// </summary>
public struct CellMotionInfo
{
    public int IndexX { get; private set; }
    public int IndexY { get; private set; }

    public MapCell.CellState PrevState { get; set; }
    public MapCell.CellState NextState { get; set; }

    public CellMotionInfo(int x, int y, MapCell.CellState prevState, MapCell.CellState nextState)
    {
        IndexX = x;
        IndexY = y;

        this.PrevState = prevState;
        this.NextState = nextState;
    }
}
