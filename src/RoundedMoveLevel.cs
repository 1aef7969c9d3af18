using UnityEngine;
using DG.Tweening;

/// <summary>
/// A turning sub-board (CreateMesh, MoveRotateControl): a bubble landing off its centre turns it a
/// step the way the shot pushes, as RoundedLevel does for the main board.
/// </summary>
public class RoundedMoveLevel : MonoBehaviour
{
    public float step = 15f;

    float angle;

    public void Reset()
    {
        transform.DOKill();
        angle = 0f;
        transform.rotation = Quaternion.identity;
    }

    public void RotateMove(Vector3 shooterScreen, Vector3 hit, LBRect bounds, MoveBubbleGrid grid)
    {
        angle = RoundedLevel.Turn(transform, angle, step, shooterScreen, hit);
    }
}
