using UnityEngine;

/// <summary>
/// Plays the current song's clip. Pause keeps the play position, so Play after a pause resumes
/// where the song stopped.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SongPlayer : MonoBehaviour
{
	public SongData Song;
	private bool isPaused;

	public void SetSong(SongData song)
	{
		Song = song;
		isPaused = false;
		GetComponent<AudioSource>().clip = song.Clip;
		GetComponent<AudioSource>().Play();
	}

	public void Play()
	{
		if (isPaused)
		{
			isPaused = false;
			GetComponent<AudioSource>().UnPause();
		}
	}

	public void Pause()
	{
		isPaused = true;
		GetComponent<AudioSource>().Pause();
	}

	/// <summary>
	/// True once the current song has played to its end (a paused song is not finished).
	/// </summary>
	public bool IsFinished()
	{
		return Song != null && !isPaused && !GetComponent<AudioSource>().isPlaying;
	}
}
