/*
 * Sends the player along an editor-drawn path with a tornado object shown, and adds two trail
 * objects and a glide animation for the middle stretch. Start connects HandleMoveComplete and
 * OnDrag to the controller, and OnDestroy disconnects them. A matching action code starts the
 * flight while IsMove is false. Stop codes and drags go through HideCall, another action code
 * hides everything and resets the position, and the end of the tween runs HideChildItem.
 * WayPointChanged steps the speed down from six to four to two times MoveSpeed.
 */
using UnityEngine;
using DG.Tweening;

public class MoveParrotThree : MonoBehaviour {

	public PlayerAniController playerControl;
    public DOTweenPath Path;

    private Tween PlayerTween;

    public GameObject Tornado;
    public GameObject LeftTrail;
    public GameObject RightTrail;

    public AudioClip MoveAudio;

    /// <summary>
    /// Code that starts this flight; while it flies, codes other than this one, -1 and -2 cancel
    /// it.
    /// </summary>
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

            // The tornado shows at once, one second before the delayed path starts to move.
            if (!Tornado.activeSelf)
            {
                Tornado.SetActive(true);
            }

            IsMove = true;
            playerControl.playerAni.SetBool("Action3_glide", false);

            // Same speed-based CatmullRom path as MoveParrotFour, with X rotation locked and a
            // 1-second delay.
            PlayerTween = playerControl.transform.DOPath(Path.wps.ToArray(), MoveSpeed, PathType.CatmullRom, PathMode.TopDown2D, 8, Color.red).SetLookAt(0.01f).SetEase(Ease.Linear).SetSpeedBased().SetAutoKill(true).OnComplete(new TweenCallback(HideChildItem)).SetOptions(false, AxisConstraint.None, AxisConstraint.X).OnWaypointChange(new TweenCallback<int>(WayPointChanged)).SetDelay(1);
        }
        else if (e != CurrentAniType && IsMove)
        {
            playerControl.playerAni.SetBool("Action3_glide", false);

            if (Tornado.activeSelf)
            {
                Tornado.SetActive(false);
            }

            if (LeftTrail.activeSelf)
            {
                LeftTrail.SetActive(false);
            }

            if (RightTrail.activeSelf)
            {
                RightTrail.SetActive(false);
            }

            IsMove = false;
            CancelInvoke();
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
            // Six times MoveSpeed from waypoint 1, for example 6 units per second when MoveSpeed
            // is 1.
            PlayerTween.timeScale = 6;
        }
        else if (Point == 13)
        {
            // From waypoint 13 the speed is four times MoveSpeed, both trails turn on, and the
            // glide animation and its sound start; the activeSelf checks skip objects already
            // shown.
            PlayerTween.timeScale = 4;

            if (!LeftTrail.activeSelf)
            {
                LeftTrail.SetActive(true);
            }

            if (!RightTrail.activeSelf)
            {
                RightTrail.SetActive(true);
            }

            playerControl.playerAni.SetBool("Action3_glide", true);

            playerControl.PlayAudio(MoveAudio, true, false);
           
        }
        else if (Point == 45)
        {
            // From waypoint 45 to the end the speed is twice MoveSpeed and the glide is off.
            PlayerTween.timeScale = 2;
            playerControl.playerAni.SetBool("Action3_glide", false);
        }

    }

    void OnDrag(object sender, int e)
    {
        if (e == 1)
        {
            // Only drag code 1 stops the flight; other drag codes leave it running.
            HideCall();
        }
    }

    /// <summary>
    /// Stop path for codes -1, -2 and drag. It hides the effects and clears the glide flag but
    /// leaves the position as it is, unlike HideChildItem.
    /// </summary>
    void HideCall()
    {
        IsMove = false;
        CancelInvoke();
        playerControl.playerAni.SetBool("Action3_glide", false);

        if (PlayerTween.IsActive())
        {
            PlayerTween.Kill();
        }

        if (Tornado.activeSelf)
        {
            Tornado.SetActive(false);
        }

        if (LeftTrail.activeSelf)
        {
            LeftTrail.SetActive(false);
        }

        if (RightTrail.activeSelf)
        {
            RightTrail.SetActive(false);
        }

    }

    void HideChildItem()
    {
        // At the end of the path it hides the tornado and trails, sends the animator to idle
        // through EnterIdle and resets the position.
        IsMove = false;

        if (Tornado.activeSelf)
        {
            Tornado.SetActive(false);
        }

        if (LeftTrail.activeSelf)
        {
            LeftTrail.SetActive(false);
        }

        if (RightTrail.activeSelf)
        {
            RightTrail.SetActive(false);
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
