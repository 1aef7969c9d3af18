/*
 * Exposes the dress-up screen through a static instance and shows or hides its common sub-panel.
 */
using UnityEngine;

public class UIDressUp : MonoBehaviour {

	public PlayerDressUp playerdress;

	public GameObject downpanel;

	public static UIDressUp instance;

	/// <summary>
	/// Static, so its value survives scene loads, unlike the instance fields.
	/// </summary>
	public static string LastSceneName = "SceneOutDoor";

	public Transform CommonPanel;

	public UILabel dress_name;

	public GameObject current;

	public GameObject sure;


	void Awake () {

		instance = this;
		// Falls back to a direct child named "Panel_Common"; if none exists, CommonPanel stays
		// null and HideCommon and ShowCommon do nothing.
		if (CommonPanel == null) {
			CommonPanel = this.transform.Find ("Panel_Common");
		}
	}


	public void HideCommon()
	{
		if (CommonPanel != null) {
			CommonPanel.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the common.
	/// </summary>
	public void ShowCommon()
	{
		if (CommonPanel != null) {
			CommonPanel.gameObject.SetActive (true);
		}
	}


	// Use this for initialization
	void Start () {

	}

	public void ButtonLeft()
	{
	}

	public void ButtonRight()
	{
	}


	public void ButtonSure()
	{

	}

	void ChangeUI()
	{

	}

	public void ButtonClose()
	{
	}

}
