/*
 * Spawns a copy of ChildItem under this object for MoveTime seconds when PlayerAniController
 * reports move type CurrentAniType. It removes the copy early when the event reports -1 or any
 * other type. IsMove blocks a second copy while one is live.
 */
using UnityEngine;

public class MoveMirror : MonoBehaviour {
	public PlayerAniController playerControl;
	public GameObject ChildItem;
	public int CurrentAniType = 4;
	public float MoveTime = 10;
	private GameObject Mirror;

	private bool IsMove;

	void Awake()
	{	
		playerControl = FindObjectOfType<PlayerAniController> ();
	}

	void Start()
	{
		playerControl.MoveComplete += HandleMoveComplete;
	}

	void HandleMoveComplete (object sender, int e)
	{
		if (e == -1 && IsMove) 
		{
			IsMove = false;
			CancelInvoke ();
			if (Mirror) 
			{
				Destroy (Mirror);
			}
			return;
		}

		if (e == CurrentAniType && !IsMove) 
		{
			//创建一个镜子出来
			IsMove = true;
			Mirror = Instantiate (ChildItem, ChildItem.transform.position, ChildItem.transform.rotation);
			Mirror.transform.parent = transform;
			Mirror.SetActive (true);
			// After the delay, HideChildItem clears IsMove, so the next matching event can spawn
			// again.
			Invoke ("HideChildItem", MoveTime);
		} 
		else if(e !=CurrentAniType && IsMove)
		{
			IsMove = false;
			CancelInvoke ();
			if (Mirror) 
			{
				Destroy (Mirror);
			}
		}

	}

	void HideChildItem()
	{
		IsMove = false;
		if (Mirror) 
		{
			Destroy (Mirror);
		}
	}

	void OnDestroy()
	{
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
