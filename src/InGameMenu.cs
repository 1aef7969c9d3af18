/*
 * Pauses the SongPlayer on this object when the menu opens, and while visible draws a centred
 * Resume button that hides the menu and restarts playback.
 */
using UnityEngine;

/// <summary>
/// Pause/In game menu for the game play screen.
/// </summary>
public class InGameMenu : BaseMenu
{
	protected override void OnShowMenu()
	{
		GetComponent<SongPlayer>().Pause();
	}

	void OnGUI()
	{
		if (!isVisible)
			return;

		if (CustomSkin)
			GUI.skin = CustomSkin;

		DrawButtons();
	}
	
	void DrawText() 
	{
		GUI.Label(new Rect(0, 50, Screen.width, 110), "Pause", TextStyle);
		GUI.Label(new Rect(0, 210, Screen.width, 50), GetComponent<SongPlayer>().Song.Name, TextStyle);
	}

	protected void DrawButtons()
	{
		// Room for two fixed-height buttons plus one margin, e.g. 40*2+10 = 90.
		float h = GUI.skin.button.fixedHeight * 2 + GUI.skin.button.margin.vertical;
		// A 500-pixel-wide area centred on screen.
		GUILayout.BeginArea(new Rect(Screen.width/2f-250, Screen.height/2f - h/2, 500, h));
		if (GUILayout.Button("Resume"))
		{
			HideMenu();
			GetComponent<SongPlayer>().Play();
		}
		if (GUILayout.Button("Back"))
		{
		}
		GUILayout.EndArea();
	}
}
