using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the bubble levels from Resources/Levels/levelN.txt. The first line holds the game type,
/// the add type (0 none, 1 rotating groups, 2 hanging board), the shots and the target; each
/// following line is a board row of bubble numbers, "-" for an empty cell. Level numbers past the
/// last file start again from level1.
/// </summary>
public class Levels : MonoBehaviour
{
    List<LevelData> levels = new List<LevelData>();

    public void LoadLevelData(int level)
    {
        TextAsset file = Resources.Load<TextAsset>("Levels/level" + level);
        if (file == null)
        {
            int count = 0;
            while (Resources.Load<TextAsset>("Levels/level" + (count + 1)) != null) count++;
            file = Resources.Load<TextAsset>("Levels/level" + ((level - 1) % count + 1));
        }
        string[] lines = file.text.Replace("\r", "").Split('\n');
        string[] head = lines[0].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        CommonDataBubble.current_game_type = int.Parse(head[0]);
        CommonDataBubble.current_game_addType = int.Parse(head[1]);
        CommonDataBubble.current_bull_number = int.Parse(head[2]);
        CommonDataBubble.current_target_quliity = int.Parse(head[3]);

        LevelData data = new LevelData(G.rows, G.cols);
        G.rowsInData = 0;
        for (int row = 0; row + 1 < lines.Length && row < G.rows; row++)
        {
            string[] codes = lines[row + 1].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int col = 0; col < codes.Length && col < G.cols; col++)
            {
                data.data[row, col] = codes[col];
                // rowsInData is the last row that holds a bubble.
                if (codes[col] != "-") G.rowsInData = row;
            }
        }
        levels.Clear();
        levels.Add(data);
    }

    public LevelData GetLevel(int index)
    {
        return index < levels.Count ? levels[index] : null;
    }
}
