using UnityEngine;

public class spin : MonoBehaviour {

	[Range(0.0f,1000f)]
	public float RotationSpeed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Turns RotationSpeed degrees per second around local up, at the same rate whatever the
		// frame rate.
		transform.Rotate (Vector3.up*Time.deltaTime * RotationSpeed);  
	}
}
