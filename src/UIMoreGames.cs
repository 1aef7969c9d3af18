/*
 * Opens store pages from a small "more games" panel. ClickDownLoad opens the entry at
 * CurrentIndex, and CloseMore hides the panel and clears PlayerPrefsKey.IsShowNativeMore, the flag
 * UIOutDoor checks before it shows a banner.
 */
using UnityEngine;


public class UIMoreGames : MonoBehaviour
{
	public GameObject[] MorePanel;
	public GameObject ClickButton;
	public GameObject CloseButton;

	private int CurrentIndex = 0;

	private string[] GameLink = {
		"com.friends.catbubble","com.forestfruit.crush","talking.myasia.girl"
	};


	private void OnEnable ()
	{
		DelayShow ();
	}

	private void DelayShow ()
	{
	}

	public void ClickDownLoad ()
	{
		Application.OpenURL("market://details?id=" + GameLink [CurrentIndex]);
	}

	public void CloseMore ()
	{
		this.gameObject.SetActive (false);

		PlayerPrefsKey.IsShowNativeMore = false;
	}

}
