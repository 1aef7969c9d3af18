using UnityEngine;

/// <summary>
/// A brick-game ball. Launch sends it off at Speed; a ball that leaves the camera's view is lost
/// and destroys its object, so GameBreakManager sees the round fail once no ball is left.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Ball : MonoBehaviour {
    public float Speed = 25f;

    public void Launch() {
        // Up the field, with a small random sideways angle.
        Vector3 direction = new Vector3(Random.Range(-0.5f, 0.5f), 0, 1).normalized;
        GetComponent<Rigidbody>().velocity = direction * Speed;
    }

    void OnBecameInvisible() {
        Destroy(gameObject);
    }
}
