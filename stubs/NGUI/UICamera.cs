// Stand-in for NGUI's UICamera: raycasts the UI colliders and delivers the host's clicks, presses and drags.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;

    public LayerMask eventReceiverMask = -1;

    public static bool Raycast(Vector3 inPos)
    {
        foreach (UICamera uiCam in FindObjectsOfType<UICamera>())
        {
            Camera cam = uiCam.GetComponent<Camera>();
            if (cam == null || !uiCam.enabled) continue;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(inPos), out hit, Mathf.Infinity, uiCam.eventReceiverMask))
            {
                lastHit = hit;
                hoveredObject = hit.collider.gameObject;
                return true;
            }
        }
        lastHit = new RaycastHit();
        return false;
    }

    // Host/test entry: a full tap on go, as NGUI delivers it (press, release, click).
    public static void Click(GameObject go)
    {
        Press(go, true);
        Press(go, false);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public static void Press(GameObject go, bool isPressed)
    {
        hoveredObject = go;
        go.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        hoveredObject = go;
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
}
