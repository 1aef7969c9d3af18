// Stand-in for NGUI's UICenterOnChild: moves the parent panel at once so the chosen child sits at its centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;
    [System.NonSerialized] Vector3 mRest;
    [System.NonSerialized] bool mHasRest;

    public void CenterOn(Transform target)
    {
        centeredObject = target != null ? target.gameObject : null;
        if (target == null) return;
        Transform panel = transform.parent != null ? transform.parent : transform;
        if (!mHasRest)
        {
            mRest = panel.localPosition;
            mHasRest = true;
        }
        Vector3 offset = panel.InverseTransformPoint(target.position);
        offset.z = 0f;
        panel.localPosition = mRest - panel.localRotation * Vector3.Scale(offset, panel.localScale);
    }
}
