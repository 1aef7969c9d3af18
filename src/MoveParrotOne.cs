/*
 * Runs the player along an editor-drawn path in two phases, running and then flying, with two
 * effect objects and timed sounds, when the controller reports this script's action code. Start
 * adds the event handlers and OnDestroy removes them. HandleMoveComplete starts or stops the run,
 * WayPointChanged switches between phases, and Invoke timers schedule the delayed sounds, the
 * collision effect and the resume after a pause. HideCall is the shared stop path, and
 * HideChildItem handles the normal end.
 */
using UnityEngine;
using DG.Tweening;

public class MoveParrotOne : MonoBehaviour {

	public PlayerAniController playerControl;
    public DOTweenPath Path;

    private Tween PlayerTween;

    public GameObject Effect;
    public GameObject EffectCollision;

    public AudioClip MoveAudio1;
    public AudioClip MoveAudio2;
    public AudioClip MoveAudio3;
    public AudioClip LightningLoop;
    public AudioClip LightningImpact;
    public AudioClip LightningImpact2;

    public int CurrentAniType = 2;
    public float MoveSpeed = 1;

    private bool IsMove;
	
	void Awake()
	{
		if (playerControl == null)
		{
			playerControl = FindObjectOfType<PlayerAniController>();
		}
	}
	
	void Start()
	{
		playerControl.MoveComplete += HandleMoveComplete;
        playerControl.DragEvent += OnDrag;
	}
	
	void HandleMoveComplete (object sender, int e)
	{
        if (e == -1 && IsMove)
        {
            // Both stop codes clear state and effects and kill the path tween on the
            // transform.
            HideCall();
        }
        else if (e == -2 && IsMove)
        {
            HideCall();
        }
        else if (e == CurrentAniType && !IsMove)
        {
            playerControl.transform.DOKill();
            playerControl.ResetPlayerIdlePos();

            IsMove = true;
            playerControl.playerAni.SetBool("Action1_running", false);
            
            // Starts at once with no delay, and locks rotation on both X and Z.
            PlayerTween = playerControl.transform.DOPath(Path.wps.ToArray(), MoveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 8, Color.red).SetLookAt(0.01f).SetEase(Ease.Linear).SetSpeedBased().SetAutoKill(true).OnComplete(new TweenCallback(HideChildItem)).SetOptions(false, AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z).OnWaypointChange(new TweenCallback<int>(WayPointChanged));
        }
        else if (e != CurrentAniType && IsMove)
        {
            playerControl.playerAni.SetBool("Action1_running", false);
            playerControl.playerAni.SetBool("Action1_flying", false);

            IsMove = false;
            // Keeps a queued DelayMove from resuming the killed tween and a queued
            // InvokeShowEffect from showing EffectCollision again.
            CancelInvoke();
            if (PlayerTween.IsActive())
            {
                PlayerTween.Kill();
            }

            if (Effect.activeSelf)
            {
                Effect.SetActive(false);
            }

            if (EffectCollision.activeSelf)
            {
                EffectCollision.SetActive(false);
            }

            // Unlike HideCall, this branch also snaps the player back to the idle position.
            playerControl.ResetPlayerIdlePos();
        }
	}

    void WayPointChanged(int Point)
    {
        if (Point == 1)
        {
            // Effect appears at waypoint 1; the impact sound plays at 2.93 s, then plays again at
            // 3 s when EffectCollision appears.
            playerControl.PlayAudio(LightningLoop, false, true);
            Effect.SetActive(true);
            Invoke("InvokeShowEffect", 3);

            Invoke("DelayAudio", 2.93f);
        }
        else if (Point == 3)
        {
            // The path waits 1 second here; DelayMove then resumes it at six times MoveSpeed, and
            // MoveAudio3 follows 0.6 s later, which is 1.6 s after the waypoint.
            PlayerTween.Pause();
            Invoke("DelayMove", 1);
            PlayerTween.timeScale = 6;
            playerControl.playerAni.SetBool("Action1_running", true);
        }
        else if (Point == 18)
        {
            // Between waypoints 18 and 29 the animator shows flying instead of running.
            playerControl.PlayAudio(MoveAudio2, false, false);
            playerControl.playerAni.SetBool("Action1_running", false);
            playerControl.playerAni.SetBool("Action1_flying", true);
            
        }
        else if (Point == 29)
        {
            playerControl.playerAni.SetBool("Action1_flying", false);
        }

    }

    void DelayMove()
    {
        playerControl.PlayAudio(MoveAudio1, false,true);
        Invoke("DelayAudio2", 0.6f);
        PlayerTween.Play();
    }

    void DelayAudio()
    {
        playerControl.PlayAudio(LightningImpact, false, true);
    }

    void DelayAudio2()
    {
        playerControl.PlayAudio(MoveAudio3, false, false);
    }

    void InvokeShowEffect()
    {
        playerControl.PlayAudio(LightningImpact, false, true);
        EffectCollision.SetActive(true);
    }

    void HideCall()
    {
        IsMove = false;
        CancelInvoke();
        playerControl.playerAni.SetBool("Action1_running", false);
        playerControl.playerAni.SetBool("Action1_flying", false);

        // DOTween's IsActive is false for a null or already killed tween, so a path that
        // auto-killed at its end is not killed again.
        if (PlayerTween.IsActive())
        {
            PlayerTween.Kill();
        }

        if (Effect.activeSelf)
        {
            Effect.SetActive(false);
        }

        if (EffectCollision.activeSelf)
        {
            EffectCollision.SetActive(false);
        }
    }

    void OnDrag(object sender, int e)
    {
        if (e == 1)
        {
            // Drag code 1 stops the flight without resetting the position; other drag codes are
            // ignored.
            HideCall();
        }
    }

    void HideChildItem()
    {
        // Runs when the path reaches its end: both effects are hidden, the animator gets EnterIdle
        // and the position is reset.
        IsMove = false;

        if (Effect.activeSelf)
        {
            Effect.SetActive(false);
        }

        if (EffectCollision.activeSelf)
        {
            EffectCollision.SetActive(false);
        }

        playerControl.playerAni.SetTrigger("EnterIdle");
        playerControl.ResetPlayerIdlePos();
    }
	
	void OnDestroy()
	{
		playerControl.MoveComplete -= HandleMoveComplete;
        playerControl.DragEvent -= OnDrag;
	}
}
