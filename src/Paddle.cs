/*
 * Drags the paddle along x while the mouse is held. It casts the pointer ray onto a horizontal
 * plane through the paddle, takes the hit's x, then clamps x to between -freedom and freedom. The
 * first press-and-release never moves the paddle, because isFirstTap clears only on that first
 * button release.
 */
using UnityEngine;
 
public class Paddle : MonoBehaviour {
    public float freedom = 19.25f;
    bool isFirstTap = true;
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0) && !isFirstTap)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Plane plane = new Plane(Vector3.up, transform.position);
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                Vector3 v = transform.position;
                v.x = ray.GetPoint(distance).x;
                transform.position = v;
            }
            else
            { /* No collision */
            }

            Vector3 position = transform.position;
            if (Mathf.Abs(position.x) > freedom)
            {
                position.x = Mathf.Clamp(transform.position.x, -freedom, freedom);
                transform.position = position;
            }
        }

        if (Input.GetMouseButtonUp(0) && isFirstTap)
        {
            isFirstTap = false;
        }
	}
}
