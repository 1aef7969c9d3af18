/*
 * Sets animator layer 1 weight to 0 on enable and again whenever the player controller raises any
 * of its four events, and unsubscribes from them on destroy.
 */
using UnityEngine;

/// <summary>
/// 身体眼球角度控制（十二色蛋）
/// </summary>
public class ChickEyes : MonoBehaviour {

	public PlayerAniController playerControl;
	public Animator PlayerAni;
	
	void Start () {
		playerControl.MoveComplete += Handle;
		playerControl.TouchCall += Handle;
		playerControl.ListenCall += Handle;
		playerControl.MoveCall += Handle;
	}
	
	void OnEnable () {
		PlayerAni.SetLayerWeight(1,0);
	}

	void Handle (object sender, int e)
	{
		// Every event passes 1 here, which sets the layer weight to 0; the event value e is not
		// used.
		RotateState(1);
	}

	//眼球开关
	void RotateState(int type=0){
		if(type==0)
			PlayerAni.SetLayerWeight(1,1);
		else
			PlayerAni.SetLayerWeight(1,0);
	}
	
	void OnDestroy () {
		if(playerControl!=null){
			playerControl.MoveComplete -= Handle;
			playerControl.TouchCall -= Handle;
			playerControl.ListenCall -= Handle;
			playerControl.MoveCall -= Handle;
		}
	}
}
