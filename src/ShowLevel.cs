/*
 * Writes level_number to the label each time the object is enabled.
 */
using UnityEngine;
using MadLevelManager;
/// <summary>
/// 显示stage上面的数字
/// </summary>
public class ShowLevel : MonoBehaviour {

	public UILabel stageNum;

    void OnEnable () {
        stageNum.text = CommonDataBubble.level_number.ToString();
	}
	
}
