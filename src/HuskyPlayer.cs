/*
 * Drives the character's Animator and behavior tree from four integer events raised by
 * PlayerAniController: action codes, touch codes, listen and speak codes, and movement commands.
 * The handlers subscribe in Start and unsubscribe in OnDestroy. Start also caches the behavior
 * tree's IsCanMove and IsAction variables. EnterSceneEnd enables the tree.
 */
using UnityEngine;
using DG.Tweening;
using BehaviorDesigner.Runtime;

public class HuskyPlayer : MonoBehaviour {

	public PlayerAniController playerControl;
	public Animator PlayerAni;

	[HideInInspector]
	public BehaviorTree PlayerTree;

	private SharedBool PlayerMove;
	private SharedBool PlayerAction;

	private void Awake(){
		if(playerControl == null){
			playerControl = FindObjectOfType<PlayerAniController>();
		}
	}

	private void OnEnable(){
		// Each time the object is enabled it snaps back to its parent's origin with zero rotation.
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}

	// Use this for initialization
	void Start () {

		playerControl.MoveComplete += HandleMoveComplete;	//动作播完一遍
		playerControl.TouchCall += HandleTouchComplete;	//悠悠触摸回调
		playerControl.ListenCall += HandleListen;	//悠悠聆听回调
		playerControl.MoveCall += HandleMove;	//特殊情况下，移动控制，－1禁止，0允许，1重置悠悠位置

		PlayerTree = GetComponent<BehaviorTree>();
		if(PlayerTree != null){
			PlayerMove = PlayerTree.GetVariable("IsCanMove") as SharedBool;	//行为树中的IsCanMove,表示是否允许悠悠连续做动作，后面的 as SharedBool 是类型转换
			PlayerAction = PlayerTree.GetVariable("IsAction") as SharedBool;	//行为树中的IsAction，后面的 as SharedBool 是类型转换
		}
	}

	public void EnterSceneEnd(){
		if(PlayerTree != null){
			PlayerTree.EnableBehavior();
		}
	}

	private void OnDestroy(){
		if(playerControl != null){
			playerControl.MoveComplete -= HandleMoveComplete;	//动作播完一遍
			playerControl.TouchCall -= HandleTouchComplete;	//悠悠触摸回调
			playerControl.ListenCall -= HandleListen;	//悠悠聆听回调
			playerControl.MoveCall -= HandleMove;	//特殊情况下，移动控制，－1禁止，0允许，1重置悠悠位置

		}
	}

	private void HandleMoveComplete(object sender ,int e){
		// Code -1 starts no action here, while the prop scripts use it to hide their items.
		if(e == -1){
			return;
		}

		// Codes 1 to 5 select an action. EnterAction fires only when base layer 0 is neither in a
		// BigAction-tagged state nor moving into one. For example, code 3 arriving during a
		// BigAction only switches ActionType to 3 and does not fire the trigger again.
		if(e >= 1 && e <= 5){
			if(!PlayerAni.GetCurrentAnimatorStateInfo(0).IsTag("BigAction")){
				if(!(PlayerAni.IsInTransition(0) && PlayerAni.GetNextAnimatorStateInfo(0).IsTag("BigAction"))){
					PlayerAni.SetTrigger("EnterAction");
				}
			}
			PlayerAni.SetInteger("ActionType",e);
		}
	}

	private void HandleTouchComplete(object sender ,int e){
		// Touch codes outside 1 to 7 are ignored.
		if(e >= 1 && e <= 7){
			PlayerAni.SetInteger("TouchType",e);
			PlayerAni.SetTrigger("EnterTouch");
		}
	}

	private void HandleListen(object sender ,int e){
		// Codes 0 and 1 start and stop listening, and codes 2 and 3 start and stop speaking. Any
		// other value changes nothing.
		if(e == 0){
			PlayerAni.SetBool("Listen",true);
		}else if(e == 1){
			PlayerAni.SetBool("Listen",false);
		}else if(e == 2){
			PlayerAni.SetBool("Speak",true);
		}else if(e == 3){
			PlayerAni.SetBool("Speak",false);
		}
	}

	private void HandleMove(object sender ,int e){
		// Code -1 stops chained actions and marks an action as running. Code 0 allows movement
		// again. Code 1 moves the character to PlayerPos's position and rotation.
		if(e == -1){
			if(PlayerTree != null){
				PlayerMove.Value = false;
			}

			if(PlayerTree != null){
				PlayerAction.Value = true;
			}
		}else if(e == 0){
			if(PlayerTree != null){
				PlayerMove.Value = true;
			}
		}else if(e == 1){
			transform.position = playerControl.PlayerPos.position;
			transform.rotation = playerControl.PlayerPos.rotation;
		}
	}
}
