/*
 * Turns the object about its local Y axis while the first touch moves, one degree per pixel of
 * horizontal drag.
 */
using UnityEngine;

public class PlayerDressRotate : MonoBehaviour {
    void Update () {
        RotateMobile();
	}

    void RotateMobile()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                transform.Rotate(0, -deltaPos.x, 0);
            }
        }
    }
}
