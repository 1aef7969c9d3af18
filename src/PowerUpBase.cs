using UnityEngine;
using System.Collections;
 
[RequireComponent(typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource))]
public class PowerUpBase : MonoBehaviour {
    public AudioClip Sound;
    public float DropSpeed = 5f;

    void Start() {
        GetComponent<AudioSource>().playOnAwake = false;
    }
    // Update is called once per frame
    protected virtual void Update() {
        // Falls toward -z at DropSpeed units per second, moved directly rather than by physics.
        transform.position += new Vector3(0, 0, -DropSpeed)*Time.deltaTime;
    }

    IEnumerator OnTriggerEnter(Collider other) {
        // A pickup is matched by object name, so the paddle object must be named exactly "Paddle".
        if(other.name == "Paddle") {
            OnPickup();
            // Collider and renderer go off so the pickup fires only once. The object itself stays
            // in the scene until the sound has played.
            GetComponent<Collider>().enabled = false;
            GetComponent<Renderer>().enabled = false;

            AudioSource audio = GetComponent<AudioSource>();
            audio.pitch = Time.timeScale;
            audio.PlayOneShot(Sound);

            yield return new WaitForSeconds(Sound.length);
            Destroy(gameObject);
        }
    }

    protected virtual void OnPickup() {
        
    }
}
