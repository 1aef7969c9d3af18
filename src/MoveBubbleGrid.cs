/// <summary>
/// The cells of a moving or turning sub-board, G.moverows by G.movecols, kept as the main board
/// keeps its own.
/// </summary>
public class MoveBubbleGrid : BubbleGrid
{
    protected override int Rows { get { return G.moverows; } }
    protected override int Cols { get { return G.movecols; } }

    public void ResetBox()
    {
        Reset();
    }
}
