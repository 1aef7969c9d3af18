using UnityEngine;

/// <summary>
/// The level goal shown at the start of a level: the goal of the level's game type, with the
/// target count.
/// </summary>
public class target : MonoBehaviour
{
    public UILabel targetLabel;

    public void changgeAcivae()
    {
        gameObject.SetActive(CommonDataBubble.top_target_show);
        targetLabel.text = CommonDataBubble.current_target_quliity.ToString();
    }
}
