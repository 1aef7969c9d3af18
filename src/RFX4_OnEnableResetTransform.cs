/*
 * Records world position, rotation and local scale on the first enable or disable. Every later
 * enable and disable restores that pose.
 */
using UnityEngine;

public class RFX4_OnEnableResetTransform : MonoBehaviour
{

    private Transform t;

    private Vector3 startPosition;
    private Quaternion startRotation;
    private Vector3 startScale;

    private bool isInitialized = false;

    void OnEnable()
    {
        if (!isInitialized)
        {
            isInitialized = true;
            t = transform;
            startPosition = t.position;
            startRotation = t.rotation;
            startScale = t.localScale;
            // The first call only captures the pose and does not restore it.
            return;
        }

        t.position = startPosition;
        t.rotation = startRotation;
        t.localScale = startScale;
    }

    void OnDisable()
    {
        if (!isInitialized)
        {
            isInitialized = true;
            t = transform;
            startPosition = t.position;
            startRotation = t.rotation;
            startScale = t.localScale;
            return;
        }

        // Because disable also restores the pose, the object is back in its starting place while
        // inactive, before the next enable.
        t.position = startPosition;
        t.rotation = startRotation;
        t.localScale = startScale;
    }
}
