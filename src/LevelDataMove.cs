/// <summary>
/// The cells of a level's sub-board, G.moverows by G.movecols, coded as LevelData's.
/// </summary>
public class LevelDataMove
{
    public string[,] data;

    public LevelDataMove(int rows, int cols)
    {
        data = new string[rows, cols];
        for (int row = 0; row < rows; row++)
            for (int col = 0; col < cols; col++)
                data[row, col] = "-";
    }
}
