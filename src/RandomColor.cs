using UnityEngine;
 
public class RandomColor : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Reading .material gives this renderer its own material copy, so each object keeps its
        // own colour.
        GetComponent<Renderer>().material.color = new Color(Random.value,Random.value,Random.value);
	}
}
