using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hex-board geometry. Cell centres: x = left + r + 2r*col, plus r on odd rows; y = top - r -
/// sqrt(3)*r*row. Even rows hold G.cols cells and odd rows one fewer. The rotating boards keep
/// one square per cell, in that row order, and place their bubbles on those squares.
/// </summary>
public static class Misc
{
    public static Index[] GetNeighbours(Index index)
    {
        int r = index.row;
        int c = index.col;
        // The rows above and below reach one column left on even rows and one right on odd rows.
        int side = r % 2 == 0 ? c - 1 : c + 1;
        return new Index[]
        {
            new Index(r, c - 1), new Index(r, c + 1),
            new Index(r - 1, c), new Index(r - 1, side),
            new Index(r + 1, c), new Index(r + 1, side),
        };
    }

    public static Vector3 IndexToPosition(LBRect rect, Index index, float z = 0f)
    {
        float x = rect.left + G.radius + 2 * G.radius * index.col + (index.row % 2 == 1 ? G.radius : 0f);
        float y = rect.top - G.radius - Mathf.Sqrt(3) * G.radius * index.row;
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// The cell whose centre is nearest, among the rows around the position, kept on the board.
    /// </summary>
    public static Index PositionToIndex(LBRect rect, Vector3 position)
    {
        int guess = Mathf.RoundToInt((rect.top - G.radius - position.y) / (Mathf.Sqrt(3) * G.radius));
        Index best = new Index(0, 0);
        float bestDistance = float.MaxValue;
        for (int row = guess - 1; row <= guess + 1; row++)
        {
            if (row < 0 || row >= G.rows) continue;
            float offset = row % 2 == 1 ? G.radius : 0f;
            int last = row % 2 == 1 ? G.cols - 2 : G.cols - 1;
            int col = Mathf.Clamp(Mathf.RoundToInt((position.x - rect.left - G.radius - offset) / (2 * G.radius)), 0, last);
            Index index = new Index(row, col);
            float distance = (IndexToPosition(rect, index) - new Vector3(position.x, position.y, 0)).sqrMagnitude;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = index;
            }
        }
        return best;
    }

    public static Vector3 IndexToRotalPosition(Index index, BubbleManager manager)
    {
        return manager.GetSquare(index.row, index.col).transform.position;
    }

    public static Index PositionToRotalIndex2(Bubble hit, Vector3 position, BubbleManager manager)
    {
        return NearestSquare(manager.squares, position);
    }

    public static Index PositionToRotalIndex3(Bubble hit, Vector3 position, CreateMesh mesh)
    {
        return NearestSquare(mesh.squares, position);
    }

    public static Index PositionToIndexRotate(Bubble hit, Vector3 position, MoveRotateControl control)
    {
        return NearestSquare(control.squares, position);
    }

    /// <summary>
    /// The cell of the square nearest to the position, wherever the board has turned.
    /// </summary>
    static Index NearestSquare(List<GameObject> squares, Vector3 position)
    {
        int nearest = 0;
        float bestDistance = float.MaxValue;
        for (int i = 0; i < squares.Count; i++)
        {
            Vector3 p = squares[i].transform.position;
            float distance = (p.x - position.x) * (p.x - position.x) + (p.y - position.y) * (p.y - position.y);
            if (distance < bestDistance)
            {
                bestDistance = distance;
                nearest = i;
            }
        }
        // Each pair of rows holds 2 * G.cols - 1 squares.
        int pair = nearest / (2 * G.cols - 1);
        int rest = nearest % (2 * G.cols - 1);
        return rest < G.cols ? new Index(pair * 2, rest) : new Index(pair * 2 + 1, rest - G.cols);
    }
}
