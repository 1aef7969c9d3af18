using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a level's sub-board from Resources/LevelsMove/levelN.txt: one line per row of bubble
/// numbers, "-" for an empty cell. A level without that file has an empty sub-board.
/// </summary>
public class LevelsMove
{
    List<LevelDataMove> levels = new List<LevelDataMove>();

    public void LoadLevelData(int level)
    {
        LevelDataMove data = new LevelDataMove(G.moverows, G.movecols);
        G.rowsMoveData = 0;
        TextAsset file = Resources.Load<TextAsset>("LevelsMove/level" + level);
        if (file != null)
        {
            string[] lines = file.text.Replace("\r", "").Split('\n');
            for (int row = 0; row < lines.Length && row < G.moverows; row++)
            {
                string[] codes = lines[row].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int col = 0; col < codes.Length && col < G.movecols; col++)
                {
                    data.data[row, col] = codes[col];
                    // rowsMoveData is the last row that holds a bubble.
                    if (codes[col] != "-") G.rowsMoveData = row;
                }
            }
        }
        levels.Clear();
        levels.Add(data);
    }

    public LevelDataMove GetLevel(int index)
    {
        return index < levels.Count ? levels[index] : null;
    }
}
