using UnityEngine;

/// <summary>
/// One song of the music game's playlist: its title and the clip that is played.
/// </summary>
[System.Serializable]
public class SongData
{
	public string Name;
	public AudioClip Clip;
}
