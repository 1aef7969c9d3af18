/*
 * On each enable, makes the Rigidbody simulated and colliding. After TimeDelayToDeactivate seconds
 * it turns it kinematic with collisions off.
 */
using UnityEngine;

public class RFX4_DeactivateRigidbodyByTime : MonoBehaviour {

    public float TimeDelayToDeactivate = 6;

    void OnEnable()
    {
        var rb = GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.detectCollisions = true;
        Invoke("Deactivate", TimeDelayToDeactivate);
    }

    void Deactivate()
    {
        var rb = GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.detectCollisions = false;
    }
}
