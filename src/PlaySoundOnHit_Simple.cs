/*
 * Plays Sound once on every collision, at a pitch equal to Time.timeScale, so it follows slowed or
 * frozen time.
 */
using UnityEngine;
 
[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnHit_Simple : MonoBehaviour {
    public AudioClip Sound;

    void OnCollisionEnter (Collision c) {
        AudioSource audio = GetComponent<AudioSource>();
        audio.pitch = Time.timeScale;
        audio.PlayOneShot(Sound);       
    }
}
