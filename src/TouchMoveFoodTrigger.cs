/*
 * Forwards each drag outcome chosen by TouchMoveTrigger to the MouseZoon: MoveBegin on start,
 * OnPickUp on success, MoveEnd on rejection and MoveEndFull when full.
 */
using UnityEngine;

public class TouchMoveFoodTrigger : TouchMoveTrigger{

    public override void TouchEndMethed()
    {
        base.TouchEndMethed();
        MouthSet.OnPickUp(gameObject);
    }
    public override void TouchBeginMethed()
    {
        MouthSet.MoveBegin(transform);
    }
    public override void TouchEndMethed2()
    {
        MouthSet.MoveEnd();
    }
    public override void TouchEndFull()
    {
        MouthSet.MoveEndFull();
    }
}
