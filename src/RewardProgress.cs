using UnityEngine;

/// <summary>
/// The combo gauge: fills one fifth per combo step. At five the reward bubble is handed out, and
/// firing it empties the gauge.
/// </summary>
public class RewardProgress : MonoBehaviour
{
    public UISprite progress;
    [HideInInspector]
    public bool moveOut;

    int value;

    public void setValue(int combo)
    {
        value = combo;
        moveOut = false;
        progress.fillAmount = value / 5f;
    }

    public void decreaseReaward()
    {
        value = 0;
        moveOut = true;
        progress.fillAmount = 0f;
    }
}
