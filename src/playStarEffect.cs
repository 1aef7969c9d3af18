/*
 * Drives a level panel. On enable it shows the level number, hides all three star objects, then
 * lights as many as the saved star count for that level. setTargetType swaps in a prefab chosen by
 * type under the panel, and ClosePlayPanel removes that prefab before deactivating the panel.
 * buttonplayclose plays the close sounds and the out animation and flips the shared UI flags.
 */
using UnityEngine;

/// <summary>
///  获取星星数量
/// </summary>
public class playStarEffect: MonoBehaviour 
{

    public GameObject winStarLeft;
    public GameObject winStarMiddle;
    public GameObject winStarRight;

    /// <summary>
    /// Saved stars for the current level, read from GameDataManager; values 1 to 3 light that many
    /// stars, and any other value lights none.
    /// </summary>
    private int winStarNum;
	
	public Animation panelPlayAni;
	public GameObject  panelBg;
	public AudioClip btn_click;
	public AudioClip dialog_show;
	public UILabel stageNum;
	
	/// <summary>
	/// Currently shown target prefab instance, kept so the next setTargetType or ClosePlayPanel can
	/// destroy it first.
	/// </summary>
	private GameObject TempType;
	private Vector3 positionSet;
	
	//判定星星何时出现
	void OnEnable(){
		stageNum.text = CommonDataBubble.level_number.ToString ();
		winStarNum = Singleton<GameDataManager>.Instance .getLevelStar(CommonDataBubble.level_number);

		// Hide all three first, because playEffect only turns stars on; stars lit for an earlier
		// level would otherwise stay on when this level has fewer.
		setVisbile(false);
		playEffect ();
	}

	/// <summary>
	/// Same refresh as OnEnable, for updating the panel while it is already active, when OnEnable
	/// won't run again.
	/// </summary>
	public void SetStarState(){
		stageNum.text = CommonDataBubble.level_number.ToString ();
		winStarNum = Singleton<GameDataManager>.Instance .getLevelStar(CommonDataBubble.level_number);
		
		setVisbile(false);
		playEffect ();
	}


	public void setTargetType(int type){
		
		// Drop the previous instance so at most one target prefab is attached; an unmatched type
		// leaves none at all.
		if (TempType) {
			Destroy (TempType);
			TempType = null;
		}
		
		switch (type) {
		case 1:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type1")) as GameObject;
			// SetParent keeps the world transform, so local scale and position are reset after
			// parenting in every case: scale one matches the panel, and (0,40,0) places the prefab
			// 40 units above the panel's origin.
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 2:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type2")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 3:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type3")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 4:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type4")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 5:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type5")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 6:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type6")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 7:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type7")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 51:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type51")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		case 52:
			TempType = UnityEngine.Object.Instantiate(Resources.Load("PanelPlay/Type52")) as GameObject;
			TempType.transform.SetParent(transform);
			
			positionSet.Set(0,40,0);
			TempType.transform.localScale = Vector3.one;
			TempType.transform.localPosition = positionSet;
			break;
		}
		
	}



    public void setVisbile(bool visible)
    {
        // Each star is null-checked, so the panel can be set up without one of the star objects
        // here.
        if (winStarLeft != null)
        {
            winStarLeft.SetActive(visible);
        }
        if (winStarMiddle != null)
        {
            winStarMiddle.SetActive(visible);
        }
        if (winStarRight != null )
        {
            winStarRight.SetActive(visible);
        }
    }



    /// <summary>
    /// 控制星星闪耀
    /// </summary>
    private void playEffect()
    {

        switch (winStarNum)
        {

            // Stars are cumulative from the left: a count of 2 lights left and middle, and a count
            // of 3 lights all three.
            case 1:
                winStarLeft.SetActive(true);
                break;
            case 2:
                winStarLeft.SetActive(true);
                winStarMiddle.SetActive(true);
                break;
            case 3:
                winStarLeft.SetActive(true);
                winStarMiddle.SetActive(true);
                winStarRight.SetActive(true);
                break;
            default:
                break;

        }

    }

	/// <summary>
	/// Deactivating the panel means its next activation runs OnEnable again and re-reads the star
	/// count.
	/// </summary>
	private void ClosePlayPanel(){
		
		if (TempType) {
			Destroy (TempType);
			TempType = null;
		}
		
		gameObject.SetActive(false);
		
	}

	public void buttonplayclose(){
		Singleton<AudioManager>.Instance.PlaySound(btn_click);
		Singleton<AudioManager>.Instance.PlaySound(dialog_show);

		// Hides the background and starts the out animation but leaves the panel object itself
		// active; the shared flags then mark the panel as closed and menu play as allowed.
		panelBg.SetActive(false);
		panelPlayAni.Play("panelPlayOut");
		CommonDataBubble.UI_panel_show = false;
		CommonDataBubble.menulayer_iscanplay = true;
	}
}
