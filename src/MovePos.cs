/*
 * Whenever PlayerAniController reports the configured action code, moves that controller's object
 * to its PlayerPos position and rotation. All other codes, including -1, are ignored.
 */
using UnityEngine;

public class MovePos : MonoBehaviour {

	public PlayerAniController playerControl;
	public int CurrentAniType = 4;

	private void Awake(){
		playerControl = FindObjectOfType<PlayerAniController>();
	}

	// Use this for initialization
	void Start () {
		playerControl.MoveComplete += HandleMoveComplete;
	}

	private void HandleMoveComplete(object sender ,int e){
		if(e == CurrentAniType){
			playerControl.transform.position = playerControl.PlayerPos.position;
			playerControl.transform.rotation = playerControl.PlayerPos.rotation;
		}
	}

	private void OnDestroy(){
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
