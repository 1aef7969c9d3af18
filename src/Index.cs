/// <summary>
/// A cell of the hex board: row 0 is the top row, and odd rows are shifted right by one radius.
/// </summary>
public struct Index
{
    public int row;
    public int col;

    public Index(int row, int col)
    {
        this.row = row;
        this.col = col;
    }
}
