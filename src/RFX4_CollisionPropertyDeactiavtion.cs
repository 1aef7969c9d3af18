/*
 * Turns the particle system's collision on each time the object is enabled, then turns it off once
 * DeactivateTimeDelay seconds have passed. Particles therefore collide only early in each
 * activation.
 */
using UnityEngine;

public class RFX4_CollisionPropertyDeactiavtion : MonoBehaviour {
    private WindZone windZone;
    private ParticleSystem ps;
    private ParticleSystem.CollisionModule collisionModule;
    public float DeactivateTimeDelay = 1;
    private float startTime;
    // Use this for initialization
    void Awake () {
        ps = GetComponent<ParticleSystem>();
        // The module is cached once, and setting enabled on it later changes the live particle
        // system.
        collisionModule = ps.collision;
	}

    private void OnEnable()
    {
        startTime = Time.time;
        collisionModule.enabled = true;
    }
    // Update is called once per frame
    void Update () {

        float timeDelta = Time.time - startTime;
        // A delay of 0 switches collision off in the first Update after enabling.
        if (timeDelta >= DeactivateTimeDelay)
        {
            collisionModule.enabled = false;
        }
    }
}
