/*
 * Eases this object toward TargetPos, or toward DefaultPos while IsBack, and each frame aims one
 * or two FinalIK solvers at pin with this object's position as their IK target.
 */
using UnityEngine;

using RootMotion.FinalIK;

public class AimBoxing : MonoBehaviour
{
    public AimIK aimIK;//下骨骼对象
    public AimIK aimIK2;//上骨骼对象

    public Transform pin;//目标
    public Transform TargetPos;//匹配的手部位置

    public Vector3 DefaultPos;//初始位置
    public bool IsBack;//返回

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after Update, so the solvers read the position set earlier in the same
        // frame.
        if (aimIK != null)
        {
            aimIK.solver.transform.LookAt(pin.position);
            aimIK.solver.IKPosition = transform.position;
        }

        if (aimIK2 != null)
        {
            aimIK2.solver.transform.LookAt(pin.position);
            aimIK2.solver.IKPosition = transform.position;
        }
    }

    private void Update()
    {
        if (IsBack)
        {
            // Slerp approaches DefaultPos but never lands on it exactly, so the 0.01 distance
            // check below is what ends the return.
            transform.position = Vector3.Slerp(transform.position, DefaultPos, Time.deltaTime * 5f);

            if (Vector3.Distance(transform.position, DefaultPos) <= 0.01f)
            {//运算误差
                Hide();
            }
        }
        else if (TargetPos != null)
        {
            transform.position = Vector3.Slerp(transform.position, TargetPos.position, Time.deltaTime * 5f);
        }
    }

    void Hide()
    {
        if (aimIK != null)
        {
            aimIK.enabled = false;
        }

        if (aimIK2 != null)
        {
            aimIK2.enabled = false;
        }

        // Turning this component off stops Update and LateUpdate, so the object stays where it
        // stopped until it is re-enabled.
        this.enabled = false;
    }
}
