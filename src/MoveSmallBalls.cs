/*
 * Prop toggle with an Inspector-set action code and duration, plus a delayed placement. 0.3
 * seconds after the prop appears, the PlayerAniController object is moved to its PlayerPos.
 */
using UnityEngine;

public class MoveSmallBalls : MonoBehaviour {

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
			// The placement is queued with Invoke, so a CancelInvoke within 0.3 seconds, on -1 or
			// on a different code, also cancels it.
			Invoke("InvokePlayerPos" , 0.3f);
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

	/// <summary>
	/// Copies position and rotation from PlayerPos and leaves scale unchanged.
	/// </summary>
	private void InvokePlayerPos(){
		playerControl.transform.position = playerControl.PlayerPos.position;
		playerControl.transform.rotation = playerControl.PlayerPos.rotation;
	}

	private void OnDestroy(){
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
