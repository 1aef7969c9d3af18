using UnityEngine;

public class Fireball : MonoBehaviour {

	public GameObject explotion;

	//默认值
	public float Force=10;
	public float Radius=10;

	/// <summary>
	/// Layer 2 is Unity's Ignore Raycast layer; triggers on it leave the fireball alone.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != 2) 
		{
			Rigidbody r = other.GetComponent<Rigidbody> ();
			if (r)//calculates the distance and force at which the object should be pushed away
			{
				// Both inspector values are scaled by 100, so the defaults give force 1000 in
				// radius 1000.
				r.AddExplosionForce (100 * Force, transform.position, 100 * Radius);
			}
			Destroy (gameObject);//destroys proj
			GameObject g = Instantiate (explotion);
			g.transform.position = transform.position;
			//destroys explosions after 2 seconds
			Destroy (g, 2);
		}
	}
}
