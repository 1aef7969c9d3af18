/*
 * Drives a button that lets the player drag the character model, locked until a rewarded video is
 * watched once, which sets the PlayerPrefs key "HaveBuyBall" to 1. Pressing the unlocked button
 * sends a looping touch-guide tween over the model's on-screen position and sets IsDrag. While
 * IsDrag is set, Update raycasts the pointer against the "PlayerAni" layer and enables
 * DragPlayerSet on the first hit. Releasing disables dragging and resets the guide. The class also
 * toggles the ActionButtons by item type and shows a progress bar.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Advertisements;

public class CanDragPlayer : MonoBehaviour {

	public GameObject Button;
	public GameObject ButtonPoint;
	public GameObject UpgradeLight;
	bool IsDrag=false;
	public DragPlayerAni DragPlayerSet;
	public GameObject[] ActionButtons;
	public GameObject DragButton;
	public GameObject AdsIcon;
	public UIProgressBar Progress;
	public GameObject TouchGuide;
	public Camera UICamera;
	public GameObject UnLockPanel;
	Vector3 GuideStartPos;

	/// <summary>
	/// ButtonPoint marks the locked state; if the video is unwatched and no ad is ready, its
	/// current state is left as it was.
	/// </summary>
	private void OnEnable(){
		if (PlayerPrefs.GetInt ("HaveBuyBall", 0) == 0) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				ButtonPoint.SetActive (true);	
			}
		} else {
			ButtonPoint.SetActive (false);
		}
		if (UpgradeLight.activeSelf) {
			UpgradeLight.SetActive (false);
		}
		ShowButton (string.Empty);
		// AdsIcon uses a separate key, "Action_4", not the unlock key.
		if (Advertisement.IsReady ("rewardedVideo") && PlayerPrefs.GetInt ("Action_4", 0) == 0) {
			AdsIcon.SetActive (true);
		} else {
			AdsIcon.SetActive (false);
		}

		if (TouchGuide.activeSelf) {
			TouchGuide.SetActive (false);
		}
		if (Progress.gameObject.activeSelf) {
			Progress.gameObject.SetActive (false);
		}
	}
	// Use this for initialization
	void Start () {
		UICamera = GameObject.Find ("UI Root(Player State)/Camera").GetComponent<Camera> ();
		UIEventListener.Get (Button).onPress =ButtonPress;
		// The saved local position is where the guide returns after each tween is killed.
		GuideStartPos = TouchGuide.transform.localPosition;
	}

	private void ButtonPress(GameObject Button , bool state){
		// While locked with an ad ready and ButtonPoint shown, both press and release only open
		// the panel, and IsDrag keeps its old value.
		if (PlayerPrefs.GetInt ("HaveBuyBall", 0) == 0 && Advertisement.IsReady ("rewardedVideo") && ButtonPoint.activeSelf) {
			if (!UnLockPanel.activeSelf) {
				UnLockPanel.SetActive (true);
			}
			return;
		}
		if (state) {
			PlayerAniController Sample = GameObject.Find ("OutDoor/CameraOutDoor/Player").transform.GetChild (0).GetComponentInChildren<PlayerAniController> ();
			// The model's position goes through the main camera to screen space, then back through
			// the UI camera with z zeroed, so the guide lands over the model; SetLoops(-1) repeats
			// the tween until DOKill runs.
			Vector3 ModelPos = Camera.main.WorldToScreenPoint (Sample.transform.position);
			ModelPos.z = 0f;
			Vector3 TargetPos = UICamera.ScreenToWorldPoint (ModelPos);
			TouchGuide.transform.DOMove (TargetPos, 1.5f).SetLoops (-1).SetAutoKill ();
			TouchGuide.SetActive (true);
		} else {
			// On release, dragging is disabled even if no raycast ever enabled it.
			DragPlayerSet.enabled = false;
			if (TouchGuide.gameObject.activeSelf) {
				TouchGuide.transform.DOKill ();
				TouchGuide.transform.localPosition = GuideStartPos;
				TouchGuide.SetActive (false);
			}
		}
		IsDrag = state;
	}

	// Update is called once per frame
	void Update () {
		

		if (IsDrag ) {
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit Hit;
			// The ray reaches 800 units and hits only the "PlayerAni" layer; once DragPlayerSet is
			// enabled, later hits skip the guide reset.
			if (Physics.Raycast (ray, out Hit, 800, 1 << (LayerMask.NameToLayer ("PlayerAni")))) {
				if (!DragPlayerSet.enabled) {
					DragPlayerSet.enabled = true;
					TouchGuide.transform.DOKill ();
					TouchGuide.transform.localPosition = GuideStartPos;
					TouchGuide.SetActive (false);
				}

			} 

		}
	}

	public void ClickButton(){
		if (PlayerPrefs.GetInt ("HaveBuyBall", 0) != 0) {
			return;		
		}
		if (!UnLockPanel.activeSelf) {
			UnLockPanel.SetActive (true);
		}
	}

	public void WatchVideoAds(){
		if (Advertisement.IsReady ("rewardedVideo") && ButtonPoint.activeSelf) {
			// Only a Finished result unlocks; a skipped or failed video leaves the button locked,
			// and the light is hidden by name after 3 seconds.
			var options = new ShowOptions { resultCallback = result => {
					if (result == ShowResult.Finished) {
						PlayerPrefs.SetInt ("HaveBuyBall", 1);
						ButtonPoint.SetActive (false); 
						UpgradeLight.SetActive (true);
						UnLockPanel.SetActive (false);
						Invoke ("HideLight", 3);
					}
				}
			};
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	public void Cancel(){
		UnLockPanel.SetActive (false);
	}

	void HideLight(){
		UpgradeLight.SetActive (false);
	}

	public void HideButton(string Type)
	{
		switch (Type) {
		case "Item1":
		case "Item2":
		case "Item3":
		case "Item4":
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					if (ActionButtons [i].activeSelf) {
						ActionButtons [i].SetActive (false);
					}
				}
			}
			break;
		case "Item5_1":
			// This indexes slot 4 directly, so ActionButtons needs at least five entries.
			ActionButtons[4].SetActive (false);
			break;
		// "Item5" shows only slot 4 and hides the rest, unlike the other types.
		case "Item5":
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					if (i != 4) {
						ActionButtons [i].SetActive (false);
					} else {
						ActionButtons [i].SetActive (true);
					}
				}
			}
			break;
		case "Default":
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					ActionButtons [i].SetActive (false);
				}
			}
			break;
		default:
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					ActionButtons [i].SetActive (false);
				}
			}
			break;
		}

	}

	public void ShowButton(string Type)
	{
		switch (Type) {
		case "Item1":
		case "Item2":
		case "Item3":
		case "Item4":
		case "Item5":
			// Every type, including the empty string from OnEnable, shows all non-null buttons.
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					ActionButtons [i].SetActive (true);
				}
			}
			break;
		default:
			for (int i = 0; i < ActionButtons.Length; i++) {
				if (ActionButtons [i] != null) {
					ActionButtons [i].SetActive (true);
				}
			}
			break;
		}
	}

	public void ShowProgerss(){
		if (!Progress.gameObject.activeSelf) {
			Progress.gameObject.SetActive (true);
		}
		// Each call refills the bar to 1; SetProgress changes the value without making the bar
		// visible.
		Progress.value = 1f;
	}

	public void HideProgerss(){
		if (Progress != null && Progress.gameObject.activeSelf) {
			Progress.gameObject.SetActive (false);
		}
	}

	public void SetProgress(float value){
		Progress.value = value; 
	}
}
