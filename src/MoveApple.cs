/*
 * Shows a prop, ChildItem, while the character performs action 4 and hides it after ten seconds,
 * when a different action code arrives, or on code -1. IsMove keeps a repeated 4 from restarting
 * the timer.
 */
using UnityEngine;

public class MoveApple : MonoBehaviour {

	public PlayerAniController playerControl;
	public GameObject ChildItem;
	private bool IsMove;
	private int CurrentAniType = 4;

	private void Awake(){
		playerControl = FindObjectOfType<PlayerAniController>();
	}

	// Use this for initialization
	void Start () {
		playerControl.MoveComplete += HandleMoveComplete;
	}

	private void HandleMoveComplete(object sender ,int e){
		if(e == -1 && IsMove){
			IsMove = false;
			// Drops the pending HideChildItem call so it cannot hide a later showing early.
			CancelInvoke();
			ChildItem.SetActive(false);
			return;
		}

		if(e == CurrentAniType && !IsMove){
			IsMove = true;
			ChildItem.SetActive(true);
			Invoke("HideChildItem" , 10f);
		}else if(e == CurrentAniType && IsMove){
			return;
		}else{
			// Teardown happens only while the prop is visible. Otherwise other codes are ignored.
			if(ChildItem.activeSelf){
				IsMove = false;
				CancelInvoke();
				ChildItem.SetActive(false);
			}
		}
	}

	private void HideChildItem(){
		IsMove = false;
		ChildItem.SetActive(false);
	}

	private void OnDestroy(){
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
