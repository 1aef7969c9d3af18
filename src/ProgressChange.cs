/*
 * Sets the slider to the current score divided by the maximum score, 0.3 s after start and
 * whenever ChangeProgressBar is called again.
 */
using UnityEngine;
using System.Collections;
using MadLevelManager;
/// <summary>
/// 进度条的变化
/// </summary>
public class ProgressChange : MonoBehaviour {

	private float current_value;
	public UISlider pao_slider;

    void Start () {
        StartCoroutine(UpdateData(0.3f));
    }

    IEnumerator UpdateData(float time_update)
    {
        yield return new WaitForSeconds(time_update);
        ChangeProgressBar();
    }

    public void ChangeProgressBar()
	{
		current_value = CommonDataBubble.current_Fraction / CommonDataBubble.max_Fraction;
		// A score at or above the maximum shows a full bar.
		if (current_value >= 1) {
            current_value = 1;
		}
		pao_slider.value = current_value;
	}

}
