using UnityEngine;

/// <summary>
/// A cloud covering a bubble. Each hit next to it moves it onto another bubble while it has lives.
/// </summary>
public class cloudMoveControl : MonoBehaviour
{
    public int lives = 2;

    /// <summary>
    /// Removes the cloud once it has faded out (one second).
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject, 1f);
    }
}
