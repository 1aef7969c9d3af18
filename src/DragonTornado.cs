/*
 * Drives an unlockable tornado move for the dragon. On enable, the button is shown according to
 * the HaveBuyBall pref and whether a rewarded ad is ready. A click either plays the tornado or
 * opens the unlock panel, where a finished video sets the pref. The tornado spins the player 720
 * degrees over 3 seconds, then raises it 30 units over 5 seconds. A MoveComplete value other than
 * -1, or disabling this object, kills the player's tweens and returns it to idle.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;

public class DragonTornado : MonoBehaviour {

	public GameObject Button;
	public GameObject ButtonPoint;
	public GameObject UpgradeLight;
	public GameObject UnLockPanel;

	private PlayerAniController playerControl;
	private Transform Player;
	private Transform TornadoTra;
	private ParticleSystem TornadoPar;
	private bool IsMove;

	void Awake()
	{
		playerControl = FindObjectOfType<PlayerAniController> ();
		Player = playerControl.transform;
		// Tornado is looked up under the player's grandparent, so the player must sit two levels
		// below the object that holds it.
		Transform parent = Player.parent.parent;
		TornadoTra = parent.Find ("Tornado");
		TornadoPar = TornadoTra.GetComponent <ParticleSystem>();
	}

	void OnEnable()
	{
		if (PlayerPrefs.GetInt ("HaveBuyBall", 0) == 0) 
		{
			if (Advertisement.IsReady ("rewardedVideo"))
			{
				ButtonPoint.SetActive (true);
				Button.SetActive (true);
			}
			else
			{
				// With the pref unset and no ad ready, the button is hidden; ButtonPoint keeps
				// whatever state it had.
				Button.SetActive (false);
			}
		}
		else
		{
			ButtonPoint.SetActive (false);
			Button.SetActive (true);
		}

		if (UpgradeLight.activeSelf) 
		{
			UpgradeLight.SetActive (false);
		}
	}

	void OnDisable()
	{
		if (IsMove) 
		{
			IsMove = false;
			Player.DOKill (false);
			playerControl.ResetPlayerIdlePos ();
			TornadoPar.Stop ();
		}
	}

	public void ClickButton()
	{
		if (PlayerPrefs.GetInt ("HaveBuyBall", 0) != 0) 
		{
			ShowTornado ();
			return;
		}

		if (!UnLockPanel.activeSelf) 
		{
			UnLockPanel.SetActive (true);
		}
	}

	public void WatchVideoAds()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			Advertisement.Show ("rewardedVideo", new ShowOptions()
				{
					resultCallback = result => 
					{
						if (result == ShowResult.Finished)
						{
							PlayerPrefs.SetInt ("HaveBuyBall",1);
							// The pref is saved on any finished video, but the UI changes run only
							// while UIOutDoor.instance exists.
							if (UIOutDoor.instance != null) 
							{
								ButtonPoint.SetActive (false);
								UpgradeLight.SetActive (true);
								UnLockPanel.SetActive (false);
								Invoke ("HideLight", 3);
							}
						}
					}
				}
			);
		}
	}

	public void Cancel()
	{
		UnLockPanel.SetActive (false);
	}

	void HideLight()
	{
		UpgradeLight.SetActive (false);
	}

	void Start()
	{
		playerControl.MoveComplete += HandleMoveComplete;
	}

	void HandleMoveComplete (object sender, int e)
	{
		if (e != -1) 
		{
			if (TornadoPar.isPlaying ||IsMove) 
			{
				IsMove = false;
				Player.DOKill (false);
				playerControl.ResetPlayerIdlePos ();
				TornadoPar.Stop ();
			}
		}
	}

	public void ShowTornado()
	{
		// The tornado starts only when the particle system is stopped, so clicks during a running
		// tornado do nothing.
		if (TornadoPar.isStopped) 
		{
			IsMove = true;
			TornadoTra.position = Player.position;
			TornadoPar.Play ();
			//飞龙
			Player.DORotate (new Vector3(0,720,0),3,RotateMode.LocalAxisAdd).SetEase(Ease.InCubic).SetAutoKill(true).OnComplete(OnRotateEnd);

		}
	}

	void OnRotateEnd()
	{
		Vector3 pos = new Vector3 (Player.position.x, Player.position.y + 30, Player.position.z);
		Player.DOMove (pos, 5).SetAutoKill (true).OnComplete (OnMoveEnd);
	}

	void OnMoveEnd()
	{
		IsMove = false;
		playerControl.ResetPlayerIdlePos ();
	}
}
