using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The music game's play: songs asked for with StartPlaying are queued and played one after the
/// other by the SongPlayer on this object; after the last one the MainMenu shows its finish panel.
/// </summary>
[RequireComponent(typeof(SongPlayer))]
public class GuitarGameplay : MonoBehaviour
{
	public SongData[] Playlist;
	private List<SongData> queue = new List<SongData>();
	private bool isPlaying;

	public SongData[] GetPlaylist()
	{
		return Playlist;
	}

	public void StartPlaying(int playlistIndex)
	{
		queue.Add(Playlist[playlistIndex]);
		if (!isPlaying)
			PlayNext();
	}

	void Update()
	{
		if (isPlaying && GetComponent<SongPlayer>().IsFinished())
			PlayNext();
	}

	void PlayNext()
	{
		isPlaying = queue.Count > 0;
		if (isPlaying)
		{
			GetComponent<SongPlayer>().SetSong(queue[0]);
			queue.RemoveAt(0);
		}
		else
		{
			GetComponent<MainMenu>().ShowFinishMenu();
		}
	}
}
