using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public GameObject play_panel; //Panel for starting the game
	public GameObject finished_panel; //Panel for end of game results

	// Use this for initialization
	void Start()
	{
		// Panels are optional; when unassigned this step is skipped.
		if(play_panel != null)
		play_panel.SetActive(true);
		SmartBanner();
	}

	void Update()
	{	//Leave the game with back button
		// On phones the device back key arrives as Escape.
		if (Input.GetKey(KeyCode.Escape))
		{
			ExitLittleGame();
		}
	}

	public void ShowFinishMenu()
	{
		if(finished_panel != null)
		finished_panel.SetActive(true);
	}
	public void EndLittleGame()
	{
		ExitLittleGame();
	}

	public void ExitLittleGame()
	{
		// Back key and the end of play both leave for the game list scene.
		SceneManager.LoadScene("Games");
	}
	public void RestartGame()
	{
		SceneManager.LoadScene("MusicGame");
	}
	public void PlayStartGame() 
	{
		// GuitarGameplay must sit on the same GameObject as this menu.
		SongData[] the_list = GetComponent<GuitarGameplay>().GetPlaylist();
		for (int i = 0; i < the_list.Length ; i++)
		{
			GetComponent<GuitarGameplay>().StartPlaying(i);
		}
		if (play_panel != null)
		play_panel.SetActive(false);
	}
	// -------------SMART BANNER FUNCTIONS-------------------
	public void SmartBanner()
	{
	}

	void OnDestroy()
	{
	}
}
