/*
 * Destroys its own GameObject whenever complete is called.
 */
using UnityEngine;

public class Topmodel : MonoBehaviour {

	void complete()
	{
		Destroy (gameObject);
	}
}
