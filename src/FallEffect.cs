using UnityEngine;

/// <summary>
/// Throws a bubble that left the board: it starts at initialAngle degrees with initialVelocity,
/// falls under gravity and is removed once below the screen.
/// </summary>
public class FallEffect : MonoBehaviour
{
    public float initialAngle = 90f;
    public float initialVelocity;
    public float gravity = 1500f;
    public float bottom = -700f;

    Vector3 velocity;
    bool started;

    /// <summary>
    /// Gives the falling bubble a round collider of that radius, so it still hits on the way down.
    /// </summary>
    public void SetCollidRange(int range)
    {
        CircleCollider2D circle = GetComponent<CircleCollider2D>();
        if (circle == null)
        {
            circle = gameObject.AddComponent<CircleCollider2D>();
        }
        circle.radius = range;
    }

    void Update()
    {
        if (!started)
        {
            started = true;
            velocity = new Vector3(Mathf.Cos(initialAngle * Mathf.Deg2Rad), Mathf.Sin(initialAngle * Mathf.Deg2Rad), 0) * initialVelocity;
        }
        velocity.y -= gravity * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
        if (transform.position.y < bottom)
        {
            Bubble bubble = GetComponent<Bubble>();
            if (bubble != null)
            {
                bubble.RemoveForDespawn();
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
