using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation; //Rotation speed
	public Space space = Space.Self;

	// Update is called once per frame
	void Update ()
	{
		// rotation is in degrees per second per axis, applied in the chosen space.
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
