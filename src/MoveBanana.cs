/*
 * Works like the apple prop toggle, but the Inspector sets the action code and display time.
 * ChildItem shows on CurrentAniType and hides after MoveTime seconds, on a different code, or on
 * -1.
 */
using UnityEngine;

public class MoveBanana : MonoBehaviour {

	public PlayerAniController playerControl;
	public GameObject ChildItem;
	private bool IsMove;
	public int CurrentAniType = 4;
	public float MoveTime = 10f;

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
			CancelInvoke();
			ChildItem.SetActive(false);
			return;
		}

		if(e == CurrentAniType && !IsMove){
			IsMove = true;
			ChildItem.SetActive(true);
			Invoke("HideChildItem" , MoveTime);
		}else if(e == CurrentAniType && IsMove){
			return;
		}else{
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
