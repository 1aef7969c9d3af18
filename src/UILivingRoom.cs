/*
 * Living-room UI singleton. Awake registers the instance and, if no panel is assigned, falls back
 * to the child named Panel_Common. HideCommon and ShowCommon switch that panel on or off with null
 * checks, and OnEnable sets Time.timeScale back to 1. The rate-panel calls are forwarded to
 * UIOutDoor.instance.
 */
using UnityEngine;

public class UILivingRoom : MonoBehaviour {

	public static UILivingRoom instance;

    public PlayerAniController playerSet;

    public Transform CommonPanel;

    void Awake()
    {
		instance = this;

        if(CommonPanel == null)
        {
            CommonPanel = transform.Find("Panel_Common");
        }
    }

    public void HideCommon()
    {
        if(CommonPanel != null)
        {
            CommonPanel.gameObject.SetActive(false);
        }
    }

    public void ShowCommon()
    {
        if(CommonPanel != null)
        {
            CommonPanel.gameObject.SetActive(true);
        }
    }


    void OnEnable()
    {
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Passes the animation name on to playerSet unchanged.
    /// </summary>
    public void ClickPlayerAni(string name)
    {
		playerSet.ClickAniButton (name);
	}

    /// <summary>
    /// 显示好评面板
    /// </summary>
    public void ShowRatePanel()
    {
        UIOutDoor.instance.ShowRatePanel();
    }

    /// <summary>
    /// 关闭好评面板
    /// </summary>
    public void CloseRatePanel()
    {
        UIOutDoor.instance.CloseRatePanel();
    }
}
