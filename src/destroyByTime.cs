using UnityEngine;

public class destroyByTime : MonoBehaviour {
	/// <summary>
	/// Delay in seconds before this object removes itself; the default is 2.
	/// </summary>
	public float DeatroyTime = 2;
	// Use this for initialization
	void Start () {
		 Destroy (gameObject, DeatroyTime);
	}
	
}
