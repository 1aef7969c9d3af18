/*
 * Shows ChildItem DelayTime seconds after PlayerAniController reports move type CurrentAniType,
 * then hides it MoveTime seconds later. A -1 or a different type cancels the pending timers and
 * hides it at once.
 */
using UnityEngine;

public class MoveRain : MonoBehaviour {

	public PlayerAniController playerControl;
	public GameObject ChildItem;
	public int CurrentAniType = 4;
	public float MoveTime = 10;
	public float DelayTime = 10;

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
			ChildItem.SetActive (false);
			return;
		}

		if (e == CurrentAniType && !IsMove) 
		{
			IsMove = true;
			// With the defaults, the item appears 10 s after the event and hides at 20 s.
			Invoke ("DelayShow", DelayTime);

		} 
		else if(e !=CurrentAniType && (ChildItem.activeSelf || IsMove))
		{
			IsMove = false;
			CancelInvoke ();
			ChildItem.SetActive (false);
		}

	}

	void DelayShow()
	{
		ChildItem.SetActive(true);
		Invoke ("HideChildItem", MoveTime);
	}

	void HideChildItem()
	{
		IsMove = false;
		ChildItem.SetActive (false);
	}

	void OnDestroy()
	{
		playerControl.MoveComplete -= HandleMoveComplete;
	}
}
