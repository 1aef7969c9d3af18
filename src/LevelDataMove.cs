/// <summary>
/// The cells of a level's sub-board, G.moverows by G.movecols, coded as LevelData's.
/// </summary>
public class LevelDataMove : LevelData
{
    public LevelDataMove(int rows, int cols) : base(rows, cols)
    {
    }
}
