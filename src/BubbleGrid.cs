using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The board's cells, G.rows by G.cols, each holding a bubble or nothing. Cells off the board
/// read as empty and ignore writes.
/// </summary>
public class BubbleGrid : MonoBehaviour
{
    protected Bubble[,] cells;

    protected virtual int Rows { get { return G.rows; } }
    protected virtual int Cols { get { return G.cols; } }

    /// <summary>
    /// Empties the board for a new level; the bubbles left from the last one are taken away.
    /// </summary>
    public void Reset()
    {
        foreach (Bubble bubble in All()) bubble.RemoveForDespawn();
        cells = new Bubble[Rows, Cols];
        shaking.Clear();
    }

    bool InRange(int row, int col)
    {
        return cells != null && row >= 0 && row < cells.GetLength(0) && col >= 0 && col < cells.GetLength(1);
    }

    public Bubble Get(int row, int col)
    {
        if (!InRange(row, col)) return null;
        // A bubble destroyed elsewhere reads as an empty cell.
        Bubble bubble = cells[row, col];
        return bubble ? bubble : null;
    }

    public Bubble Get(Index index)
    {
        return Get(index.row, index.col);
    }

    public void Set(int row, int col, Bubble bubble)
    {
        if (!InRange(row, col)) return;
        cells[row, col] = bubble;
        if (bubble)
        {
            bubble.row = row;
            bubble.col = col;
        }
    }

    public void Set(Index index, Bubble bubble)
    {
        Set(index.row, index.col, bubble);
    }

    public void Remove(int row, int col)
    {
        if (!InRange(row, col)) return;
        cells[row, col] = null;
    }

    public void Remove(Index index)
    {
        Remove(index.row, index.col);
    }

    /// <summary>
    /// The number of bubbles on the board.
    /// </summary>
    public int Count
    {
        get
        {
            int count = 0;
            foreach (Bubble bubble in All()) count++;
            return count;
        }
    }

    /// <summary>
    /// The lowest row on screen that holds a bubble (0 when the board is empty).
    /// </summary>
    public int MaxRow
    {
        get
        {
            if (cells == null) return 0;
            for (int row = cells.GetLength(0) - 1; row > 0; row--)
            {
                for (int col = 0; col < cells.GetLength(1); col++)
                {
                    if (Get(row, col) != null) return row;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// The bubbles, row by row from the top.
    /// </summary>
    IEnumerable<Bubble> All()
    {
        if (cells == null) yield break;
        for (int row = 0; row < cells.GetLength(0); row++)
        {
            for (int col = 0; col < cells.GetLength(1); col++)
            {
                Bubble bubble = Get(row, col);
                if (bubble != null) yield return bubble;
            }
        }
    }

    /// <summary>
    /// The colours a shot can match on the board: basic colours, moving bubbles counting as their
    /// base colour.
    /// </summary>
    public List<Bubble.Type> GetAllUniqueTypes()
    {
        List<Bubble.Type> types = new List<Bubble.Type>();
        foreach (Bubble bubble in All())
        {
            Bubble.Type type = bubble.type;
            if (type >= Bubble.Type.Color81 && type <= Bubble.Type.Color88) type = type - 80;
            if (type >= Bubble.Type.Color1 && type <= Bubble.Type.Color8 && !types.Contains(type))
            {
                types.Add(type);
            }
        }
        return types;
    }

    /// <summary>
    /// The basic-colour bubbles that a bomb generator may turn into bombs.
    /// </summary>
    public List<Bubble> GetAllBubbleCanGiveBomb()
    {
        List<Bubble> list = new List<Bubble>();
        foreach (Bubble bubble in All())
        {
            if (bubble.type >= Bubble.Type.Color1 && bubble.type <= Bubble.Type.Color8) list.Add(bubble);
        }
        return list;
    }

    /// <summary>
    /// The basic-colour bubbles without a cloud that a cloud may move onto, lowest rows first.
    /// </summary>
    public List<Bubble> GetAllBubbleCanMoveTo()
    {
        List<Bubble> list = GetAllBubbleCanGiveBomb();
        list.RemoveAll(bubble => bubble.moveColudCh != null);
        list.Reverse();
        return list;
    }

    /// <summary>
    /// The bubbles around a cell that a shot stuck to are pushed away a little and spring back.
    /// </summary>
    public void BullShake(Index index, LBRect bounds)
    {
        Shake(index, Misc.IndexToPosition(bounds, index));
    }

    /// <summary>
    /// The same on a turning board, where the centre is read from the bubble in the cell.
    /// </summary>
    public void BullShakeRotate(Index index, LBRect bounds)
    {
        Bubble hit = Get(index);
        if (hit != null) Shake(index, hit.transform.position);
    }

    // Bubbles still springing back are not pushed again, so they always return home.
    readonly HashSet<Bubble> shaking = new HashSet<Bubble>();

    void Shake(Index index, Vector3 center)
    {
        foreach (Index next in Misc.GetNeighbours(index))
        {
            Bubble bubble = Get(next);
            if (bubble == null || shaking.Contains(bubble)) continue;
            shaking.Add(bubble);
            Vector3 home = bubble.transform.localPosition;
            Vector3 away = bubble.transform.position - center;
            away.z = 0;
            Vector3 push = bubble.transform.parent ? bubble.transform.parent.InverseTransformVector(away.normalized * 4f) : away.normalized * 4f;
            bubble.transform.DOLocalMove(home + push, 0.08f).OnComplete(() =>
                bubble.transform.DOLocalMove(home, 0.08f).OnComplete(() => shaking.Remove(bubble)));
        }
    }
}
