/// <summary>
/// The cells of one level, G.rows by G.cols: "-" or "" is an empty cell, anything else the number
/// of a bubble kind.
/// </summary>
public class LevelData
{
    public string[,] data;

    public LevelData(int rows, int cols)
    {
        data = new string[rows, cols];
        for (int row = 0; row < rows; row++)
            for (int col = 0; col < cols; col++)
                data[row, col] = "-";
    }
}
