/*
 * Each collision raises a pitch shared by every instance by PitchStep and plays Sound at that
 * pitch, falling back to 1 once the pitch passes MaxPitch.
 */
using UnityEngine;
 
[RequireComponent(typeof(AudioSource))]
public class PlaySoundOnHit_Pitch : MonoBehaviour {
    public AudioClip Sound;
    public float PitchStep = 0.05f;
    public float MaxPitch = 1.3f;

    void OnCollisionEnter (Collision c) {
        AudioSource audio = GetComponent<AudioSource>();
        pitch += PitchStep;
        // With the defaults, the pitch climbs from 1 in 0.05 steps toward 1.3, and the first step
        // past it plays at 1.
        if(pitch > MaxPitch) {
            pitch = 1f;
        }

        audio.pitch = pitch;
        audio.PlayOneShot(Sound);       
    }
    
    public static float pitch = 1f;
}
