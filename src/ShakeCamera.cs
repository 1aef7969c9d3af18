/*
 * Starts one-off camera shakes on a named EZCameraShake shaker, using magnitude, roughness, fades
 * and influences tuned in the Inspector. On enable, it stops the latest shake and puts the main
 * camera back at its local origin.
 */
using UnityEngine;
using DG.Tweening;
using EZCameraShake;

public class ShakeCamera : MonoBehaviour
{
    CameraShakeInstance lastShake;
    public float magn = 1;
    public float rough = 1;

    public float fadeIn = 0.1f;
    public float fadeOut = 2f;

    /// <summary>
    /// Per-axis scales for the shake's positional and rotational displacement.
    /// </summary>
    public Vector3 posInf = new Vector3(0.25f, 0.25f, 0.25f);
    public Vector3 rotInf = new Vector3(1f, 1f, 1f);
    public bool IsOut = true;

    void OnEnable()
    {
        if (lastShake != null)
            lastShake.Stop = true;

        Camera.main.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// IsOut picks the CameraOut or CameraLiving shaker. Each call overwrites lastShake, so OnEnable
    /// can stop only the latest shake.
    /// </summary>
    public void Shake()
    {
        if (IsOut)
        {
            lastShake = CameraShaker.GetInstance("CameraOut").ShakeOnce(magn, rough, fadeIn, fadeOut);
            lastShake.PositionInfluence = posInf;
            lastShake.RotationInfluence = rotInf;
            // DeleteOnInactive lets the shaker drop the instance once it has faded out.
            lastShake.DeleteOnInactive = true;
        }
        else
        {
            lastShake = CameraShaker.GetInstance("CameraLiving").ShakeOnce(magn, rough, fadeIn, fadeOut);
            lastShake.PositionInfluence = posInf;
            lastShake.RotationInfluence = rotInf;
            lastShake.DeleteOnInactive = true;
        }
    }
}
