/*
 * Shows ChildItem for action CurrentAniType and, while it is shown, places the PlayerAniController
 * object at ResetPos. When the prop hides on its timer or on a different code, ResetPlayerIdlePos
 * is called to return the character. The -1 path hides the prop without that call.
 */
using UnityEngine;

public class MoveCheese : MonoBehaviour {

	public PlayerAniController playerControl;
	public GameObject ChildItem;
	public Transform ResetPos;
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
			playerControl.transform.position = ResetPos.position;
			playerControl.transform.rotation = ResetPos.rotation;
			IsMove = true;
			ChildItem.SetActive(true);
			Invoke("HideChildItem" , MoveTime);
			// Applies ResetPos again 0.1 seconds later, so any change to that transform made
			// within that window is overwritten. CancelInvoke on the other paths also cancels this
			// second placement.
			Invoke("InvokePlayerPos" , 0.1f);
		}else if(e == CurrentAniType && IsMove){
			return;
		}else{
			if(ChildItem.activeSelf){
				IsMove = false;
				CancelInvoke();
				ChildItem.SetActive(false);
				playerControl.ResetPlayerIdlePos();
			}
		}
	}

	private void InvokePlayerPos(){
		playerControl.transform.position = ResetPos.position;
		playerControl.transform.rotation = ResetPos.rotation;
	}

	private void HideChildItem(){
		IsMove = false;
		ChildItem.SetActive(false);
		playerControl.ResetPlayerIdlePos();
	}

	private void OnDestroy(){
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
