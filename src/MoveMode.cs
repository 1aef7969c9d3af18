using UnityEngine;

/// <summary>
/// Marks a square of a sub-board with its cell.
/// </summary>
public class MoveMode : MonoBehaviour
{
    public int boxRow;
    public int boxCol;
}
