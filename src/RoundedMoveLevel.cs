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
        Vector3 from = Camera.main.ScreenToWorldPoint(shooterScreen);
        Vector3 arm = hit - transform.position;
        Vector3 push = hit - from;
        float turn = arm.x * push.y - arm.y * push.x;
        if (Mathf.Abs(turn) < 1f)
        {
            return;
        }
        angle += turn > 0 ? step : -step;
        transform.DORotate(new Vector3(0, 0, angle), 0.3f);
    }
}
