/*
 * Plays one-shot effects and looping music through two AudioSources that Awake adds to this
 * object. Each kind of sound plays only while its CommonDataBubble flag equals 1.
 */
using UnityEngine;

/// <summary>
/// The bubble game's and menus' sounds and music, honouring the sound and music toggles
/// (CommonDataBubble.game_sound and game_music).
/// </summary>
public class AudioManager : MonoBehaviour
{
    private AudioSource soundSource;
    private AudioSource musicSource;

    void Awake()
    {
        soundSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void PlaySound(AudioClip clip)
    {
        // A null clip, or any game_sound value other than 1, skips the effect without error.
        if (clip != null && CommonDataBubble.game_sound == 1)
        {
            soundSource.PlayOneShot(clip);
        }
    }

    public void PlayMusic(AudioClip clip, float volume)
    {
        // The clip and volume are stored even while music is off.
        musicSource.clip = clip;
        musicSource.volume = volume;
        if (CommonDataBubble.game_music == 1)
        {
            musicSource.Play();
        }
    }

    public void PauseMusic()
    {
        musicSource.Pause();
    }

    public void UnpauseMusic()
    {
        // Pausing is never gated, but resuming needs game_music to be 1.
        if (CommonDataBubble.game_music == 1)
        {
            musicSource.UnPause();
        }
    }

    public void stopMusic()
    {
        musicSource.Stop();
    }
}
