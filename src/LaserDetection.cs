/*
 * Drives the far end of a laser line and a marker transform. On enable, both go to a fixed point.
 * While the left button is held off the UI, they follow the point where the mouse ray hits the
 * MoveLand layer.
 */
using UnityEngine;

public class LaserDetection : MonoBehaviour
{
    public LineRenderer LineSet;
    public Transform LaserPot;

    Vector3 SetVec;

    void OnEnable()
    {
        SetVec.Set(-13.1f, 0, -4.61f);
        this.LineSet.SetPosition(1, SetVec);
        SetVec.Set(SetVec.x, SetVec.y + 0.001f, SetVec.z);
        this.LaserPot.position = SetVec;
    }

    void OnDisable()
    {

    }
	
	void Update ()
    {
        if (PlayerPrefsKey.IsMouseOverUI)
            return;

        if (Input.GetMouseButton(0))
        {
            // 在摄像机和鼠标的方向上生成一条射线
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;

            // The mask 1 << layer index limits the ray to MoveLand colliders within 100 units, and
            // a miss leaves the line where it was.
            if (Physics.Raycast(ray, out hitInfo, 100, 1 << LayerMask.NameToLayer("MoveLand")))
            {
                SetVec.Set(hitInfo.point.x, hitInfo.point.y + 0.1f, hitInfo.point.z);
                this.LineSet.SetPosition(1, SetVec);
                this.LaserPot.position = SetVec;
            }
        }
    }
}
