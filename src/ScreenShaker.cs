using UnityEngine;
 
public class ScreenShaker : MonoBehaviour {
    Vector3 position = Vector3.zero;
    Vector3 velocity = Vector3.zero;

    public float Drag = 6f;     // The higher this value, the faster the shaker comes to a complete stop
    public float Elasticity = 200;  // The higher this value, the faster the item will oscillate

	// Use this for initialization
	void Start () {
        position = transform.position;
	}
	
    void Update () {
        // A damped spring that pulls x and z toward world zero. Y keeps its start value.
        velocity.x -= (position.x*Elasticity + velocity.x*Drag)*Time.deltaTime; 
        velocity.z -= (position.z*Elasticity + velocity.z*Drag)*Time.deltaTime;

        position.x += velocity.x*Time.deltaTime;
        position.z += velocity.z*Time.deltaTime;

        transform.position = position;
	}

    /// <summary>
    /// Adds to the current velocity, so repeated shakes stack.
    /// </summary>
    public void Shake(Vector3 power) {
        velocity.x += power.x;
        velocity.z += power.z;
    }
}
