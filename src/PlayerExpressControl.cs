/*
 * Drives facial shapes on a SALSA RandomEyes3D component. It shows a mood shape, Sad or Smile,
 * from the player's stats, short timed expressions that fall back to that mood, and a neutral face
 * every ten seconds. A listening event of type 2 switches to random custom shapes. The next
 * listening event, or a move-complete or touch event, switches back and restarts the idle timer.
 */
using UnityEngine;
using CrazyMinnow.SALSA;

public class PlayerExpressControl : MonoBehaviour {
	public RandomEyes3D randomEyes3D;
	public PlayerAniController PlayerControl;
	public bool AutoInit;

	bool IsRandomShape;
	void OnEnable()
	{
		if (PlayerControl != null) {
			PlayerControl.MoveComplete += EndRandomExpress;
			PlayerControl.TouchCall += EndRandomExpress;
			PlayerControl.ListenCall += StartRandomExpress;
		}
        PlayerPrefsKey.PlayerStateChange += OnStateValueChnage;
		IsRandomShape = false;
		randomEyes3D.SetCustomShapeRandom (false);
		ChangeShapes ("None");
		if (AutoInit) {
			InitExpress ();
		}
	}
	void OnDisable()
	{
		if (PlayerControl != null) {
			PlayerControl.MoveComplete -= EndRandomExpress;
			PlayerControl.TouchCall -= EndRandomExpress;
			PlayerControl.ListenCall -= StartRandomExpress;
		}
        PlayerPrefsKey.PlayerStateChange -= OnStateValueChnage;
		CancelInvoke ();
	}

	void StartRandomExpress(object sender, int type)
	{
		// Entering random mode cancels every pending Invoke, including the idle repeat, which is
		// why both exits restart it.
		if (type == 2 && !IsRandomShape) {
			CancelInvoke ();
			IsRandomShape = true;
			ChangeShapes ("None");
			randomEyes3D.SetCustomShapeRandom (true);
		} else if (IsRandomShape) {
			IsRandomShape = false;
			randomEyes3D.SetCustomShapeRandom (false);
			ChangeExpress ();
			InvokeRepeating ("RandomIdle", 10,10);
		}
	}

	void EndRandomExpress(object sender, int type)
	{
		// Events with type -1 leave random mode running.
		if (IsRandomShape && type != -1) {
			IsRandomShape = false;
			randomEyes3D.SetCustomShapeRandom (false);
			ChangeExpress ();
			InvokeRepeating ("RandomIdle", 10,10);
		}
	}

	public void InitExpress()
	{
		OnStateValueChnage (0);
		InvokeRepeating ("RandomIdle", 10,10);
	}

	/// <summary>
	/// Every ten seconds after InitExpress the face goes neutral for three seconds, then InvokeSet
	/// restores the mood.
	/// </summary>
	void RandomIdle()
	{
		ChangeShapes ("None");
		InvokeSet (3);
	}

	void OnStateValueChnage(int type)
	{
		ChangeExpress ();
	}

	void ChangeExpress()
	{
		if (IsSad) {
			ChangeShapes ("Sad");
		} else {
			ChangeShapes ("Smile");
		}
	}

	public void AngryExpress(float time)
	{
		ChangeShapes ("Angry");
		InvokeSet (time);
	}
	public void DeviousExpress(float time)
	{
		ChangeShapes ("Devious");
		InvokeSet (time);
	}
	public void HappyExpress(float time)
	{
		ChangeShapes ("Happy");
		InvokeSet (time);
	}
	public void ShriekExpress(float time)
	{
		ChangeShapes ("Shriek");
		InvokeSet (time);
	}

	void InvokeSet(float time)
	{
		if (IsInvoking ("ChangeExpress")) {
			CancelInvoke ("ChangeExpress");
		}
		Invoke ("ChangeExpress", time);
	}

	void ChangeShapes(string ShapeName)
	{
		randomEyes3D.SetCustomShape (ShapeName);
	}

    bool IsSad
    {
        get{
			float hunger = PlayerPrefsKey.GetStateHungerData ();
			float sleep = PlayerPrefsKey.GetStateSleepData ();
			float happy = PlayerPrefsKey.GetStateHappyData ();
			// Any stat at 30 or below counts as sad; for example, hunger 30, sleep 80 and happy 90
			// gives Sad.
			if (hunger <= 30 || sleep <= 30 || happy <= 30) {
				return true;
			}
			return false;
		}
	}
}
