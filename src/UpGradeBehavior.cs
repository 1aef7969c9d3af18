/*
 * On entering its animator state, it consumes PlayerPrefsKey.IsUpGrade once and opens the upgrade
 * panel for the current level.
 */
using UnityEngine;


public class UpGradeBehavior: StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (PlayerPrefsKey.IsUpGrade && PlayerStateManager.instance !=null) {
			PlayerPrefsKey.IsUpGrade = false;
			UIHUD.instance.UpGrade.gameObject.SetActive (true);
			UIHUD.instance.UpGrade._Show (true);
		}
	}
}
