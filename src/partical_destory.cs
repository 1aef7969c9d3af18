using UnityEngine;

public class partical_destory : MonoBehaviour {
    public float life_time;
    // Use this for initialization
    void Start () {
        // Destroyed life_time seconds after Start. A value of 0 removes it at the end of the
        // frame.
        Destroy(this.gameObject, life_time);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
