/*
 * Runs a ball-throwing round. StartMove shows the ball and glides a separate camera into place,
 * and once that tween ends a click on the ball starts a flight that FixedUpdate integrates each
 * physics step. After landing at the far point the ball flies back; clicking it inside the z
 * window near the start throws it again while the player runs alongside. A tinted circle marks
 * that window. A miss, or the DecreaseTime countdown reaching zero, sends the player home on its
 * NavMeshAgent, and ActionEnd and then CameraEnd restore the default camera and report to
 * MoveItemDog.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
public class MoveItemBall : MonoBehaviour
{
	[Header("Player")]
	public Transform PlayerPos;

	public Transform Player;

	private PlayerAniController playerControl;

	private Animator PlayerAni;

	private NavMeshAgent PlayerAgent;

	[Header("Ball")]
	public Transform Ball;

	public Transform BallPos;

	public Transform BallEndPos;

	public TweenRotation BallRotate;

	public Color Color1;

	public Color Color2;

	public Color Color3;

	private Color SetColor;

	public GameObject Circle;

	public MeshRenderer CircleRender;

	private Material[] Mate;

	[Header("Audio")]
	public AudioClip BounceAudio;

	public AudioClip DogAudio1;

	public AudioClip DogAudio2;

	[Header("Camera")]
	public Camera DefaultCamera;

	public Transform TargetCameraPos;

	public Camera TargetCamera;

	private Vector3 SetPos;

	private MoveItemDog MoveControl;

	private bool IsMove;

	private bool IsBack;

	private bool IsJump;

	private bool IsBackIdle;

	public float OffetX;

	private Vector3 speed;

	private Vector3 Gravity;

	public Vector3 pointA;

	public Vector3 pointB;

	private float CurrentTime;

	private float dTime;

	/// <summary>
	/// Starts true, but StartMove clears it until the camera tween finishes, so clicks during the
	/// 2-second camera move are ignored.
	/// </summary>
	private bool IsFirst=true;

	public float time = 3f;

	public float g = -10f;

	private float MaxMoveTime=40;

	private float StartTime;

	private void Start()
	{
		playerControl = Player.GetComponent<PlayerAniController>();
		PlayerAni = Player.GetComponent<Animator>();
		PlayerAgent = Player.GetComponent<NavMeshAgent>();
		MoveControl=GetComponent<MoveItemDog>();
		// Overrides any inspector value with the first Camera under the great-grandparent, so this
		// object needs three ancestor levels.
		DefaultCamera =transform.parent.parent.parent.GetComponentInChildren<Camera>();

	}

	public void StartMove()
	{
		BallRotate.enabled=false;
		Circle.SetActive(false);
		playerControl.PlayAudio(DogAudio1, false, true);
		IsFirst=false;
		Ball.gameObject.SetActive(true);
		Ball.position = BallPos.position;
		pointA = BallPos.position;
		pointB = BallEndPos.position;

		// The first forward target sits OffetX toward negative x from BallEndPos.
		pointB.x=pointB.x-OffetX;
		DefaultCamera.enabled=false;
		TargetCamera.gameObject.SetActive(true);
		TargetCamera.transform.position = DefaultCamera.transform.position;
		TargetCamera.transform.rotation = DefaultCamera.transform.rotation;

		TargetCamera.transform.DOMove(TargetCameraPos.position, 2f).SetAutoKill(true).OnComplete(CameraMoveEnd);
		TargetCamera.transform.DORotateQuaternion(TargetCameraPos.rotation, 2f).SetAutoKill(true);

		CurrentTime=MaxMoveTime;
	}


	private void DecreaseTime()
	{
		CurrentTime=MaxMoveTime-(Time.time-StartTime);
		// At zero the round ends as if the ball were missed: the bar shows empty and the player
		// heads home.
		if(CurrentTime<=0){
			CancelInvoke("DecreaseTime");
			MoveControl.SetProgress(0);
			MoveToIdlePos();
			return;
		}
		
			// Example: 10 seconds after the click, CurrentTime is 40 - 10 = 30, so progress is 30
			// / 40 = 0.75.
			float progress = CurrentTime/MaxMoveTime;
			MoveControl.SetProgress(progress);
		
	}

	private void CameraMoveEnd()
	{
		IsFirst=true;
	}

	private void FixedUpdate()
	{
			if(IsFirst)
			{
				if (Input.GetMouseButtonDown(0))
				{
					Ray ray = TargetCamera.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					// Hits count only on the "Player" layer within 800 units, and the collider
					// must also be tagged "ball".
					if (Physics.Raycast(ray,out hit,800, 1 << LayerMask.NameToLayer("Player")) && hit.collider.tag.CompareTo("ball")==0)
					{
						IsFirst=false;
						IsMove=true;
						IsBack=false;
						IsBackIdle=false;
						// Solves the launch velocity so the ball reaches pointB after exactly
						// `time` seconds under g. Horizontal parts are distance over time, and the
						// vertical part adds -0.5*g*time to cancel the drop. With time 3, g -10
						// and equal heights, vy = 15, and 15*3 - 5*9 = 0.
						speed = new Vector3((pointB.x - pointA.x) / time, (pointB.y - pointA.y) / time - 0.5f * g * time, (pointB.z - pointA.z) / time);
						Gravity = Vector3.zero;
						dTime = 0;
						playerControl.PlayAudio(BounceAudio, false, true);
						BallRotate.enabled=true;
						// Each tick recomputes CurrentTime from the elapsed game time, so MaxMoveTime
						// 40 lasts about 40 seconds though ticks are capped by the frame rate.
						StartTime=Time.time;
						InvokeRepeating("DecreaseTime",0,0.01f);
					}
				}

			}
			
			if (IsMove==true)
			{
					if (IsBackIdle)
					{
						// Flattens the player's height to the destination's so only horizontal
						// distance counts; a squared distance of 0.1 is about 0.32 units.
						Vector3 pos= Player.position;
						pos.y=PlayerAgent.destination.y;
						if (Vector3.SqrMagnitude(pos-PlayerAgent.destination)<=0.1f)
						{	
							ActionEnd();
						}
					}else{
						if (Input.GetMouseButtonDown(0) && IsBack)
						{	
							// A returning ball can be hit only once its z reaches -76, the same
							// point where the circle appears.
							if(Ball.position.z>=-76)
							{
								Ray ray = TargetCamera.ScreenPointToRay(Input.mousePosition);
								RaycastHit hit;
								if (Physics.Raycast(ray,out hit,800, 1 << LayerMask.NameToLayer("Player")) && hit.collider.tag.CompareTo("ball")==0)
								{
									IsMove=false;
									IsBack = false;
									Forward();
									playerControl.PlayAudio(BounceAudio, false, true);
									
								}
							}
						}
						// dTime is advanced before use, so the fall speed grows by
						// g*fixedDeltaTime each step and the summed drop approximates the 0.5*g*t²
						// the launch was solved for.
						Gravity.y = g * (dTime += Time.fixedDeltaTime);
						Ball.Translate(speed * Time.fixedDeltaTime);
						Ball.Translate(Gravity * Time.fixedDeltaTime);
						if (IsBack)
						{
							// On the way back, dropping to start height with z at or past -74
							// counts as a miss.
							if (Ball.position.y<=pointB.y && Ball.position.z>=-74)
							{
								MoveToIdlePos();
							}
							else if (Ball.position.z>=-76 && Ball.position.z<=-74)
							{	
								if (!Circle.activeSelf)
								{
									Circle.SetActive(true);
								}
								// Each z band eases "_TintColor" toward its own colour at ten
								// times the frame delta: -76 to -74 gives Color1, -74 to -72 gives
								// Color2, and beyond gives Color3.
								SetColor = Vector4.Lerp(CircleRender.material.GetColor("_TintColor"), Color1, Time.deltaTime * 10);
								CircleRender.material.SetColor("_TintColor", SetColor);
							}
							else if (Ball.position.z>=-74 && Ball.position.z<=-72)
							{
								
								SetColor = Vector4.Lerp(CircleRender.material.GetColor("_TintColor"), Color2, Time.deltaTime * 10);
								CircleRender.material.SetColor("_TintColor", SetColor);
							}
							else if (Ball.position.z>=-72)
							{
								SetColor = Vector4.Lerp(CircleRender.material.GetColor("_TintColor"), Color3, Time.deltaTime * 10);
								CircleRender.material.SetColor("_TintColor", SetColor);
							}
						}else{
							// The player jumps once per forward flight, when the ball comes within
							// 2 units of the target z; Back clears IsJump.
							if (Ball.position.z<=pointB.z+2 && !IsJump)
							{
								IsJump=true;
								PlayerAni.SetTrigger("Jump");
							}
							if (Ball.position.y <= pointB.y)
							{
								// The ball lands only when it is both at or below target height
								// and at or past the target z, so a ball that drops short keeps
								// moving.
								if (Ball.position.z<=pointB.z)
								{
									IsMove=false;
									IsBack = true;
									Back();
									playerControl.PlayAudio(BounceAudio, false, true);
								}
							}
						}
					}
				
			}
	}

	private void Back()
	{
		pointA = Ball.position;
		pointB = BallPos.position;
		// The return target is BallPos with x jittered by up to 0.6 either way.
		float randX=BallPos.position.x;
		randX+=UnityEngine.Random.Range(-0.6f,0.6f);
		pointB.x=randX;
		speed = new Vector3((pointB.x - pointA.x) / time, (pointB.y - pointA.y) / time - 0.5f * g * time, (pointB.z - pointA.z) / time);
		Gravity = Vector3.zero;
		dTime = 0;
		IsMove = true;
		IsJump=false;
	}

	private void Forward()
	{
		if(Circle.activeSelf)
		{
			Circle.SetActive(false);
		}
		pointA = Ball.position;
		pointB = BallEndPos.position;

		float randX=BallEndPos.position.x;
		randX+=UnityEngine.Random.Range(-2.5f,2.5f);
		pointB.x=randX;
		speed = new Vector3((pointB.x - pointA.x) / time, (pointB.y - pointA.y) / time - 0.5f * g * time, (pointB.z - pointA.z) / time);
		dTime = 0;
		Gravity = Vector3.zero;
		IsMove = true;
		SetPos.Set(pointB.x+OffetX,Player.position.y,Player.position.z);
		PlayerAni.SetBool("Run", true);
		// The player moves only in x, and its tween is 0.2 seconds shorter than the flight so it
		// arrives before the ball.
		Player.DOMove(SetPos, time-0.2f).SetAutoKill(true).OnComplete(PlayerMoveEnd);
	}

	private void PlayerMoveEnd()
	{
		PlayerAni.SetBool("Run", false);
	}

	private void OnMoveEnd()
	{
		Ball.gameObject.SetActive(false);
	}

	private void MoveToIdlePos()
	{
		CancelInvoke("DecreaseTime");
		MoveControl.HideProgress();
		Ball.gameObject.SetActive(false);
		PlayerAni.SetBool("Run", true);
		PlayerAgent.enabled=true;
		PlayerAgent.SetDestination(playerControl.PlayerPos.position);
		// From here FixedUpdate stops moving the ball and waits for the agent to reach PlayerPos.
		IsBackIdle = true;
	}

	private void ActionEnd()
	{
		playerControl.ResetPlayerIdlePos();
		PlayerAgent.enabled = false;
		PlayerAni.SetBool("Run", false);
		PlayerAni.SetTrigger("Happy");
		CancelInvoke();
		IsMove = false;
		playerControl.PlayAudio(DogAudio2, false, true);
		Ball.gameObject.SetActive(false);
		TargetCamera.transform.DOMove(DefaultCamera.transform.position, 2f).SetAutoKill(true).OnComplete(CameraEnd);
		TargetCamera.transform.DORotateQuaternion(DefaultCamera.transform.rotation, 2f).SetAutoKill(true);
		
	}

	private void CameraEnd()
	{
		IsMove = false;
		DefaultCamera.enabled = true;
		TargetCamera.gameObject.SetActive(false);
		MoveControl.MoveItemEnd();
	}

	public void Stop()
	{
		// Aborts at once without tweens: the camera snaps back, the agent is disabled, and
		// MoveItemDog is told the round ended.
		IsMove = false;
		CancelInvoke("DecreaseTime");
		TargetCamera.transform.position = DefaultCamera.transform.position;
		TargetCamera.transform.rotation = DefaultCamera.transform.rotation;
		DefaultCamera.enabled = true;
		TargetCamera.gameObject.SetActive(false);
		Ball.gameObject.SetActive(false);
		PlayerAni.SetBool("Run", false);
		PlayerAgent.enabled = false;
		Ball.gameObject.SetActive(false);
		MoveControl.MoveItemEnd();
	}

}
