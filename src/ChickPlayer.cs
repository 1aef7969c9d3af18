/*
 * Turns player controller events into Animator parameters for this character and, through two
 * variables of an attached behavior tree, tells the tree whether it may move. Start subscribes the
 * four handlers and looks up the tree, EnterSceneEnd later enables that tree, and OnDestroy
 * unsubscribes. OnEnable and move value 1 both snap the transform back to its local origin with no
 * rotation.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

/// <summary>
/// 动作执行
/// </summary>
public class ChickPlayer : MonoBehaviour {
	public PlayerAniController playerControl;
	public Animator PlayerAni;

	[HideInInspector]
	public BehaviorTree PlayerTree;
	SharedBool PlayerMove;//动作是否执行完毕
	SharedBool PlayerAction;//动作还是聆听

	void Awake(){
		//把pet拖动到Inspector编辑器中的playerControl中
		if(playerControl==null){
			// Falls back to the first PlayerAniController found in the scene when none was
			// assigned, because Start subscribes to it directly.
			playerControl = GameObject.FindObjectOfType(typeof(PlayerAniController)) as PlayerAniController;
		}
	}

	void OnEnable(){
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.Euler(Vector3.zero);
	}
	
	void Start () {
		
		//动物换装或被拖动，当前动作结束则Close
		playerControl.MoveComplete += HandleMoveComplete;
		//点击一次后执行
		playerControl.TouchCall += HandleTouchComplete;
		//语音与口型
		playerControl.ListenCall += HandleListen;
		//移动
		playerControl.MoveCall += HandleMove;
		

		PlayerTree = GetComponent<BehaviorTree>();
		//连续点击变量
		if(PlayerTree!=null){
			// Both lookups cast with as, so a variable that is missing or of another type leaves
			// the field null.
			PlayerMove = PlayerTree.GetVariable("IsCanMove") as SharedBool;
			PlayerAction = PlayerTree.GetVariable("IsAction") as SharedBool;
		}
	}


	//激活行为树，动物开始走动。
	public void EnterSceneEnd(){
			//激活行为树
			if(PlayerTree!=null){
				PlayerTree.EnableBehavior();
			}
	}
	
	
	void OnDestroy () {
		if(playerControl!=null){
			playerControl.MoveComplete -= HandleMoveComplete;
			playerControl.TouchCall -= HandleTouchComplete;
			playerControl.ListenCall -= HandleListen;
			playerControl.MoveCall -= HandleMove;
		}
	}

	void HandleMoveComplete (object sender, int e)
	{
		// -1 is ignored, 1 to 5 select an action, and any other value does nothing.
		if(e==-1){
			return;
		}
		else if(e>=1 && e<=5){
			//三种状态，等待（大动作），风描述，聆听-说话
			//当前是大动作，不跳变
			if(!PlayerAni.GetCurrentAnimatorStateInfo(0).IsTag("BigAction")){
				//下一个是大动作
				if(!PlayerAni.IsInTransition(0) || !PlayerAni.GetNextAnimatorStateInfo(0).IsTag("BigAction"))
					PlayerAni.SetTrigger("EnterAction");
			}
			// EnterAction fires only when neither the current state nor an in-progress
			// transition's target is tagged BigAction; ActionType is written either way, so e=3
			// during a BigAction state only updates the integer.
			PlayerAni.SetInteger("ActionType",e);
			
		}
	}
	
	void HandleTouchComplete (object sender, int e)
	{
		// Values 1 to 8 set TouchType before firing EnterTouch; anything else is ignored.
		if(e>=1 && e<=8){
			PlayerAni.SetInteger("TouchType",e);
			PlayerAni.SetTrigger("EnterTouch");
		}
	}

	void HandleListen (object sender, int e)
	{
		// 0 and 1 switch Listen on and off, 2 and 3 switch Speak on and off; other values are
		// ignored.
		if(e==0)
			PlayerAni.SetBool("Listen",true);
		else if(e==1)
			PlayerAni.SetBool("Listen",false);
		else if(e==2)
			PlayerAni.SetBool("Speak",true);
		else if(e==3)
			PlayerAni.SetBool("Speak",false);
		
	}

	void HandleMove (object sender, int e)
	{
		// -1 stops movement and sets IsAction true, 0 allows movement again, and 1 resets the
		// local pose.
		if(e==-1){
			if(PlayerTree!=null)PlayerMove.Value = false;
			if(PlayerTree!=null)PlayerAction.Value = true;//停止
			
		}
		else if(e==0){
			if(PlayerTree!=null)PlayerMove.Value = true;
		}
		else if(e==1){
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.Euler(Vector3.zero);
		}
	}
	
}
