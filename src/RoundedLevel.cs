using UnityEngine;
using DG.Tweening;

/// <summary>
/// The turning board of game types 4 and 7 ("-Meshes", with the bubbles' "-Ball" under it). A
/// bubble landing off-centre, or a wall bounce, turns the board a step the way the shot pushes.
/// </summary>
public class RoundedLevel : MonoBehaviour
{
    public static RoundedLevel Instance;
    public float step = 15f;

    float angle;

    void Awake()
    {
        Instance = this;
    }

    public void Reset()
    {
        transform.DOKill();
        angle = 0f;
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// The shot came from the launcher at shooterScreen (screen pixels) and landed at hit: it
    /// turns the board about its centre the way that push goes.
    /// </summary>
    public void Rotate(Vector3 shooterScreen, Vector3 hit, LBRect bounds, BubbleGrid grid)
    {
        angle = Turn(transform, angle, step, shooterScreen, hit);
    }

    /// <summary>
    /// Turns board a step from angle the way the shot from shooterScreen to hit pushes it, and
    /// returns the new angle (unchanged when the push goes through the centre).
    /// </summary>
    public static float Turn(Transform board, float angle, float step, Vector3 shooterScreen, Vector3 hit)
    {
        Vector3 from = Camera.main.ScreenToWorldPoint(shooterScreen);
        Vector3 arm = hit - board.position;
        Vector3 push = hit - from;
        float turn = arm.x * push.y - arm.y * push.x;
        if (Mathf.Abs(turn) < 1f)
        {
            return angle;
        }
        angle += turn > 0 ? step : -step;
        board.DORotate(new Vector3(0, 0, angle), 0.3f);
        return angle;
    }
}
