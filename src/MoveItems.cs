/*
 * Shows ChildItem for MoveTime seconds when the controller reports this object's action type, and
 * hides it early on -1 or on any other action value. IsMove records whether the item is showing,
 * so a repeat of the same action during the timer changes nothing.
 */
using UnityEngine;

public class MoveItems : MonoBehaviour {

	public PlayerAniController playerControl;
	public int CurrentAniType = 4;
	public GameObject ChildItem;
	
	public float MoveTime = 10;
	
	void Awake(){
		playerControl = GameObject.FindObjectOfType<PlayerAniController>();
	}

	void Start () {
		playerControl.MoveComplete += HandleMoveComplete;
	}
	bool IsMove;
	void HandleMoveComplete (object sender, int e)
	{
		if(e==-1 && IsMove){
			IsMove = false;
			// Cancelling the pending HideChildItem keeps an old timer from hiding a later showing
			// early.
			this.CancelInvoke();
			ChildItem.SetActive(false);
			return;
		}
		if(e==CurrentAniType && IsMove==false){
			IsMove = true;
			ChildItem.SetActive(true);
			// With the defaults, action 4 shows the item and HideChildItem hides it 10 seconds
			// later.
			Invoke("HideChildItem",MoveTime);
		}
		else if(e==CurrentAniType && IsMove==true){
			
		}
		else{
			//停止
			if(ChildItem.activeSelf){
				IsMove = false;
				this.CancelInvoke();
				ChildItem.SetActive(false);
			}

		}
	}

	void HideChildItem(){
		IsMove = false;
		ChildItem.SetActive(false);
	}
	
	void OnDestroy () {
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
