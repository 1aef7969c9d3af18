/*
 * Throws a physics frisbee and parks it on landing: StartMove resets its pose and gives a random
 * forward impulse, DelayMove adds a random sideways push half a second later, and OnCollisionEnter
 * freezes it on the first "MoveLand" hit while a throw is active.
 */
using DG.Tweening;
using UnityEngine;

public class FrisBeeMove : MonoBehaviour
{
    public Animator FrisBeeAni;
    public Rigidbody FrisBeeRigid;
    public Vector3 FrisBeePos;
    public Vector3 FrisBeeForce;
    public Vector3 FrisBeeForce2;

    /// <summary>
    /// Only StartMove sets this, so a frisbee placed by ShowWithGravity is never frozen on landing.
    /// </summary>
    private bool IsMove;

    public void StartMove()
    {
        IsMove = true;
        FrisBeeAni.enabled = true;
        transform.localPosition = FrisBeePos;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        FrisBeeRigid.isKinematic = false;
        FrisBeeRigid.freezeRotation = true;
        // Only z is randomized; x and y keep their inspector values.
        FrisBeeForce.z = UnityEngine.Random.Range(-60, -100);
        FrisBeeRigid.AddForce(FrisBeeForce, ForceMode.Impulse);
        Invoke("DelayMove", 0.5f);
    }
    public void ShowWithGravity(Transform PosSet)
    {
        transform.position = PosSet.position;
        transform.rotation = PosSet.rotation;
        FrisBeeRigid.freezeRotation=false;
        FrisBeeRigid.isKinematic=false;
    }

    private void DelayMove()
    {
        FrisBeeForce2.x = UnityEngine.Random.Range(-200, 200);
        FrisBeeRigid.AddForce(FrisBeeForce2, ForceMode.Acceleration);
    }

    private void OnDisable()
    {
        IsMove = false;
        // Cancels a pending DelayMove so a disabled frisbee gets no late push.
        CancelInvoke();
    }
    public void OnCollisionEnter(Collision col)
    {
        if (!IsMove)
        {
            return;
        }
        if (col.gameObject.layer == LayerMask.NameToLayer("MoveLand"))
        {
            FrisBeeRigid.velocity = Vector3.zero;
            FrisBeeRigid.isKinematic = true;
            FrisBeeAni.enabled = false;
            IsMove = false;
        }
        
    }
}
