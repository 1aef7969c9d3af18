/*
 * Flies the player along an editor-drawn path when the controller reports this script's action
 * code, and stops the flight on the stop codes, on another action or on a drag. Start subscribes
 * to the controller's events and OnDestroy removes the handlers, so Awake must have found
 * playerControl first. Waypoint callbacks change the speed, the animator flags and the sounds,
 * including a timed pause that Invoke later resumes. IsMove guards the whole flow: a flight starts
 * only while it is false, and the stop branches act only while it is true.
 */
using UnityEngine;
using DG.Tweening;

public class MoveParrotFour : MonoBehaviour {

	public PlayerAniController playerControl;
    public DOTweenPath Path;

    private Tween PlayerTween;

    public AudioClip MoveAudio1;
    public AudioClip MoveAudio2;
    public AudioClip MoveAudio3;

    /// <summary>
    /// Action code that starts this flight; while it flies, any code other than this one, -1 or -2
    /// cancels it.
    /// </summary>
    public int CurrentAniType = 2;
    /// <summary>
    /// The tween is speed-based, so this is path units per second, and the waypoint timeScale
    /// values multiply it.
    /// </summary>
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
                IsMove = false;
                // Drops a pending DelayResume, which would otherwise call Play on the stopped
                // tween.
                CancelInvoke();
                if (PlayerTween.IsActive())
                {
                    PlayerTween.Kill();
                }
        }
        else if (e == -2 && IsMove)
        {
            // Code -2 kills every tween on the transform, while -1 kills only this flight's, as
            // the entry flight may already run its own.
            playerControl.transform.DOKill();
            IsMove = false;
            CancelInvoke();
        }
        else if (e == CurrentAniType && !IsMove)
        {
            // Removes leftover tweens and restores the idle pose, so only this path drives the
            // transform.
            playerControl.transform.DOKill();
            playerControl.ResetPlayerIdlePos();

            IsMove = true;

            playerControl.playerAni.SetBool("Action4_flying", true);

            // Linear CatmullRom path with X rotation locked, waiting 1 second before it moves;
            // HideChildItem runs when it reaches the end.
            PlayerTween = playerControl.transform.DOPath(Path.wps.ToArray(), MoveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 8, Color.red).SetLookAt(0.01f).SetEase(Ease.Linear).SetSpeedBased().SetAutoKill(true).OnComplete(new TweenCallback(HideChildItem)).SetOptions(false, AxisConstraint.None, AxisConstraint.X).OnWaypointChange(new TweenCallback<int>(WayPointChanged)).SetDelay(1);
        }
        else if (e != CurrentAniType && IsMove)
        {
            playerControl.playerAni.SetBool("Action4_walking", false);
            playerControl.playerAni.SetBool("Action4_flying", false);

            IsMove = false;
            CancelInvoke();
            // Only this flight's tween: the new action's own may already run on the transform.
            if (PlayerTween.IsActive())
            {
                PlayerTween.Kill();
            }
            playerControl.ResetPlayerIdlePos();
        }
	}

    void WayPointChanged(int Point)
    {
        if (Point == 1)
        {
            // From waypoint 1 the speed is six times MoveSpeed, for example 6 units per second
            // when MoveSpeed is 1.
            PlayerTween.timeScale = 6;
        }
        else if (Point == 3)
        {
            playerControl.PlayAudio(MoveAudio1, true, false);
        }
        else if (Point == 19)
        {
            // Waypoint 19 halts the path and swaps flying for walking; 2 seconds later DelayResume
            // resumes it at twice MoveSpeed.
            PlayerTween.Pause();
            PlayerTween.timeScale = 2;
            playerControl.playerAni.SetBool("Action4_flying", false);
            playerControl.playerAni.SetBool("Action4_walking", true);
            // Invoke finds methods by name, so these strings must match the method names exactly.
            Invoke("DelayAudio", 0.6f);
            Invoke("DelayResume", 2.0f);
        }
        else if (Point == 30)
        {
            PlayerTween.timeScale = 1;
            playerControl.playerAni.SetBool("Action4_walking", false);
        }

    }

    void DelayAudio()
    {
        playerControl.PlayAudio(MoveAudio2, true, false);
    }

    void DelayResume()
    {
        playerControl.PlayAudio(MoveAudio3, true, false);
        PlayerTween.Play();
    }

    void OnDrag(object sender, int e)
    {
        if (e == 1)
        {
            playerControl.playerAni.SetBool("Action4_walking", false);
            playerControl.playerAni.SetBool("Action4_flying", false);
            // Drag code 1 kills every tween on the transform and does not reset the position;
            // other drag codes are ignored.
            playerControl.transform.DOKill();
            IsMove = false;
            CancelInvoke();
        }
    }

    void HideChildItem()
    {
        IsMove = false;
        playerControl.playerAni.SetTrigger("EnterIdle");
        playerControl.ResetPlayerIdlePos();
    }
	
	void OnDestroy()
	{
		playerControl.MoveComplete -= HandleMoveComplete;
        playerControl.DragEvent -= OnDrag;
	}
}
