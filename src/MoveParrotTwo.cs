/*
 * Flies the player along a DOTween path when the controller reports action CurrentAniType, driving
 * a flying Animator bool, two audio clips and two circle objects from waypoint callbacks. IsMove
 * and PlayerTween are shared by the start, the early stop in HideCall and the normal finish in
 * HideChildItem. Events -1 and -2, any other action value, or drag value 1 stop a flight in
 * progress, while a repeat of the same action is ignored.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 预言鹦鹉，移动，拍翅膀，到左上角灯笼。
/// </summary>
public class MoveParrotTwo : MonoBehaviour {
	public PlayerAniController playerControl;
	public DOTweenPath Path;
	Tween PlayerTween;
	public int CurrentAniType = 2;

	public float MoveSpeed = 1f;
	public GameObject CircleOne,CircleTwo;
	public AudioClip MoveAudio,MoveAudio2;

	void Awake () {
		if(playerControl==null){
			playerControl = GameObject.FindObjectOfType(typeof(PlayerAniController)) as PlayerAniController;
		}
	}

	void Start () {
		playerControl.MoveComplete += HandleMoveComplete;
		playerControl.DragEvent+= OnDrag;
	}
	bool IsMove;
	void HandleMoveComplete (object sender, int e)
	{
		// A -1 or -2 event while flying ends the flight early; -2 kills every tween on the
		// transform first, while -1 kills only this flight's, as the entry flight may run its own.
		if(e==-1 && IsMove){
			HideCall();
			return;
		}
		else if(e==-2 && IsMove){
			playerControl.transform.DOKill();
			HideCall();
			return;
		}
		if(e==CurrentAniType && IsMove==false){
			// Every tween on the player transform is killed and the idle pose restored before the
			// new path starts.
			playerControl.transform.DOKill();
			playerControl.ResetPlayerIdlePos();
			IsMove = true;
			playerControl.playerAni.SetBool("Action2_flying",true);
			// SetSpeedBased makes MoveSpeed a speed in units per second, not a duration; the path
			// is open, rotation about X is locked, and the one-second delay comes before the
			// start.
			PlayerTween = playerControl.transform.DOPath(Path.wps.ToArray(),MoveSpeed,PathType.CatmullRom,PathMode.Full3D,8,Color.red)
				.SetLookAt(0.01f).SetAutoKill(true).SetSpeedBased(true).SetOptions(false,AxisConstraint.None,AxisConstraint.X).SetEase(Ease.Linear).SetAutoKill(true)
					.OnWaypointChange( (Point)=>{
				// The stretch from waypoint 1 to 29 runs at six times speed; waypoints 5 and 15
				// each play a clip and show a circle, and at 29 normal speed returns and the
				// flying bool clears.
				if(Point==1){
					//加速飞
					PlayerTween.timeScale = 6;
				}
				else if(Point==5){
					playerControl.PlayAudio(MoveAudio);
					CircleOne.SetActive(true);
				}
				else if(Point==15){
					playerControl.PlayAudio(MoveAudio2);
					CircleTwo.SetActive(true);
				}
				else if(Point==29){
					PlayerTween.timeScale = 1;
					playerControl.playerAni.SetBool("Action2_flying",false);
				}
			})
					.OnComplete(()=>{
				HideChildItem();
			})
					.SetDelay(1);//停1秒
		}
		else if(e==CurrentAniType && IsMove==true){
			//连续点击
		}
		else{
			// A different action while flying stops the flight and also returns the player to the
			// idle pose.
			if(IsMove){
				 HideCall();
				playerControl.ResetPlayerIdlePos();
				
			}
			
		}
	}

	void OnDrag(object sender,int e){
		// Only drag value 1 stops the flight, and it kills every tween on the transform first.
		if(e==1){
			playerControl.transform.DOKill();
			HideCall();
		}
	}
	
	//换装碰撞，提前结束动画
	void HideCall(){
		playerControl.playerAni.SetBool("Action2_flying",false);
		if(CircleOne.activeSelf)CircleOne.SetActive(false);
		if(CircleTwo.activeSelf)CircleTwo.SetActive(false);
		
		IsMove = false;
		this.CancelInvoke();
		// The tween auto-kills on completion, so it is killed here only while still active.
		if(PlayerTween.IsActive())PlayerTween.Kill();
	}

	void HideChildItem(){
		IsMove = false;
		if(CircleOne.activeSelf)CircleOne.SetActive(false);
		if(CircleTwo.activeSelf)CircleTwo.SetActive(false);
		// Unlike HideCall, a finished flight triggers EnterIdle and resets the idle pose itself.
		playerControl.playerAni.SetTrigger("EnterIdle");
		playerControl.ResetPlayerIdlePos();
	}

	void OnDestroy () {
		playerControl.MoveComplete -= HandleMoveComplete;
		playerControl.DragEvent -= OnDrag;
	}
}
