/*
 * Plays a prologue path: when the controller sends -1, the player is snapped to StartPos and, 0.1
 * seconds later, moved along the path for MoveTime seconds, then returned to idle with its
 * behavior tree enabled. IsMove blocks a second start until the path ends or the component is
 * disabled, which kills the tween and pending invokes.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 独角兽动画
/// </summary>
public class MoveUnicornPrologue : MonoBehaviour {

	public PlayerAniController playerControl;
	public DOTweenPath Path;
	public Transform StartPos;
	
	public int CurrentAniType = 2;
	
	public float MoveTime = 10;
	
	void Awake(){
		// Subscribing in Awake means -1 events reach HandleMoveComplete whether or not this
		// component is enabled.
		if(playerControl!=null){
			playerControl.MoveComplete += HandleMoveComplete;
		}
	}
	
	void OnEnable(){
		if((playerControl.CurrentPlayerType==PlayerAniController.PlayerType.Unicorn) && playerControl.playerAni!=null){
			playerControl.playerAni.SetBool("Prologue",true);
		}
	}

	bool IsMove;
	public void HandleMoveComplete (object sender, int e)
	{
		if(e==-1 && IsMove==false){
			IsMove = true;
			playerControl.transform.DOKill();
			ResetPlayerStartPos();
			// The pose reset applies at once; DelayMove starts the path 0.1 seconds later.
			Invoke("DelayMove",0.1f);
		}
	}

	public void ResetPlayerStartPos(){
		playerControl.transform.localPosition = StartPos.localPosition;
		playerControl.transform.localRotation = StartPos.localRotation;
	}

	void DelayMove () {
		// The path is duration-based (MoveTime seconds) with rotation locked on X and Z, and
		// HideChildItem is timed to the same MoveTime.
		playerControl.transform.DOPath(Path.wps.ToArray(),MoveTime,PathType.CatmullRom,PathMode.Full3D,8,Color.red)
			.SetAutoKill(true).SetLookAt(0.01f).SetOptions(AxisConstraint.None,AxisConstraint.X | AxisConstraint.Z).SetAutoKill(true);
		Invoke("HideChildItem",MoveTime);
			
	}
	
	void OnDisable(){
		if(playerControl!=null){
			playerControl.transform.DOKill();
			this.CancelInvoke();
			IsMove = false;
		}
	}

	void HideChildItem(){
		playerControl.transform.rotation = Quaternion.Euler(Vector3.zero);
		// The Unicorn type leaves the prologue by clearing the Prologue bool set in OnEnable;
		// other types are triggered back to idle.
		if(playerControl.CurrentPlayerType==PlayerAniController.PlayerType.Unicorn){
			playerControl.playerAni.SetBool("Prologue",false);
		}
		else{
		    playerControl.playerAni.SetTrigger("EnterIdle");
		}
		
		playerControl.ResetPlayerIdlePos();
		
		if(playerControl.PlayerTree!=null){
			playerControl.PlayerTree.EnableBehavior();
		}
		IsMove = false;
	}
	
	void OnDestroy(){
		if(playerControl!=null){
			playerControl.MoveComplete -= HandleMoveComplete;
		}
	}
}
