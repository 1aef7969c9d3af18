/*
 * Shows progress toward the level target as a two-digit "current/target" label. Start finds the
 * BubbleManager on the object tagged BallController. 0.3 s later it hides the score object for
 * game types 1 and 6 and fills the label. ChangeNumLabel can be called again to refresh.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
public class numChanged : MonoBehaviour
{
	private int number = 0;
	private int number_1 = 0;
	private string num_string1 = "00";
	private string num_string2 = "00";
	private BubbleManager BubleManager;
	private int currentGameType ;
	private int curTargetQuliity;
	public GameObject score;
	private UILabel score_text;
	void Start ()
	{
		score_text = score.GetComponent<UILabel> ();
		
		GameObject gameobj = GameObject.FindGameObjectWithTag("BallController");
		// A missing tag or component only logs; ChangeNumLabel still calls BubleManager
		// afterwards.
		if (gameobj != null)
		{
			BubleManager = gameobj.GetComponent<BubbleManager>();
		}
		if(BubleManager == null)
		{
			Debug.Log("Cannot find 'BubleManager' script");
		}
		StartCoroutine(UpdateData(0.3f));
	}

    IEnumerator UpdateData(float time_update)
    {
        yield return new WaitForSeconds(time_update);
		currentGameType = CommonDataBubble.current_game_type;
        if (currentGameType == 1 || currentGameType == 6) // 计时模式
        {
            setImageVisible(false);
		} else {
			setImageVisible(true);
		}
		ChangeNumLabel();
    }
    private void setImageVisible(bool visible)
    {
        score.SetActive(visible);
    }
    public void ChangeNumLabel()
	{
		// The current count is capped at the target, so 12 of 10 shows 10/10.
		int current_target_num = BubleManager.getTargetCurNum ();
		if (current_target_num > CommonDataBubble.current_target_quliity) {
			current_target_num = CommonDataBubble.current_target_quliity;
		}
		
		// Values below 10 get a leading zero (7 gives 07), and 10 to 99 print both digits (42
		// gives 4 and 2). 100 or more keeps the previous string, which starts as 00.
		if (current_target_num < 10) {
			num_string1 = "0" + current_target_num;
		} else if (current_target_num >= 10 && current_target_num < 100) {
			num_string1 = (current_target_num / 10).ToString () + current_target_num % 10;
		}
		number_1 = CommonDataBubble.current_target_quliity;
		if (number_1 < 10) {
			num_string2 = "0" + number_1;
		} else if (number_1 >= 10 && number_1 < 100) {
			num_string2 = (number_1 / 10).ToString () + number_1 % 10;
		}
		
		score_text.text = num_string1 + "/" + num_string2;
	}
}
