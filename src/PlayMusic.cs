/*
 * Loops BackgroundMusic from Start and sets its pitch to Time.timeScale every frame, so the music
 * slows with time and drops to pitch 0 while the game is frozen.
 */
using UnityEngine;
 
[RequireComponent(typeof(AudioSource))]
public class PlayMusic : MonoBehaviour {
    public AudioClip BackgroundMusic;

    AudioSource _localAudio;

	// Use this for initialization
	void Start () {
        _localAudio = GetComponent<AudioSource>();
        _localAudio.loop = true;
        _localAudio.clip = BackgroundMusic;
        _localAudio.Play();
	}
	
    void Update() {
        _localAudio.pitch = Time.timeScale;
    }
}
