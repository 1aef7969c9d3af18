/*
 * Hides the game-target panel on request, clearing the bubble manager's guide flag only if the
 * panel was showing, and separately plays the dialog-show sound.
 */
using UnityEngine;


public class endanim : MonoBehaviour 
{
	public AudioClip dialog_show;
	
	public GameObject GameTargetPanel;
	public GameObject panel_guide;
	
	public BubbleManager manager;
	
	public void closeAnimation(){
		if (GameTargetPanel.activeSelf) {
			GameTargetPanel.SetActive (false);
			manager.isGuide = false;
		}
	}

	public void playDialogShow(){
		Singleton<AudioManager>.Instance.PlaySound (dialog_show);
	}
}
