/*
 * Runs the food shop overlay: a category menu, a paged food panel with a cart, and a syrup panel
 * that shows how many special syrups are held. _Show opens the menu. ButtonFood picks a category
 * and opens the food panel. ButtonLeft and ButtonRight page through categories, and ButtonExit
 * steps back one level at a time. Every category choice goes through ShowPanelFoodList, which
 * reads the shared current_panel_tag to choose the panel, its title, its lock state and its slide
 * animation. Foods added to the cart are cloned into snap_food_list, and those clones are
 * destroyed when the shop closes.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class UIFoodShop : MonoBehaviour
{
    public static UIFoodShop instance;

    public GameObject _game_obj;
    public GameObject panelshop;
    public GameObject panelfooddown;
    public GameObject foodgameobj;
    /// <summary>
    /// Both arrays are indexed by category: _down_label holds the title and _panel_lock the level
    /// needed to unlock it. For example, index 2 shows "Fruit" and needs level 5.
    /// </summary>
    private string[] _down_label = new string[] { "Syrup", "Bread", "Fruit","Vegetables", "Juice", "Hamburgers", "Can"};
    private int[] _panel_lock = new int[] { 0,0,5,9,14,18,22};
    public GameObject[] buttonshop_list;
    public GameObject[] foodlist;
    /// <summary>
    /// Index of the category on show; index 0 is the syrup panel, which is laid out differently
    /// from the other categories.
    /// </summary>
    private int current_panel_tag;

    public UILabel _panelfoodlabel;
    public GameObject panelfoodlist;
    public GameObject AdsFoodPoint;
    public GameObject panelfoodsyrup;

    public GameObject panellock;

    public GameObject foodlistobj;
    public GameObject foodsyrupobj;

    public GameObject cart;

    /// <summary>
    /// Cart clones made by AddSnapFood; CleanSnapFood destroys them when the shop closes.
    /// </summary>
    public List<GameObject> snap_food_list = new List<GameObject>();

    public UILabel specialfoodA;
    public UILabel specialfoodB;
    public UILabel specialfoodC;
    private void Awake()
    {
        instance = this;
       
    }
    public static void Show()
    {

        instance._Show();
    }
    public void _Show()
    {
        // Nothing opens when _game_obj is unset, and the banner ad stays as it was.
        if (_game_obj != null)
        {
            _game_obj.SetActive(true);
            foodgameobj.SetActive(true);
            ShowPanelShop();
            if (MobileAdsManager.main) MobileAdsManager.main.HideBannerAds();
        }
    }
    public static void Hide()
    {
        instance._Hide();
    }

    public void _Hide()
    {
        // Deactivates this component's own object, not _game_obj.
        gameObject.SetActive(false);
        foodgameobj.SetActive(false);
        if (MobileAdsManager.main) MobileAdsManager.main.ShowBannerAds(TextAnchor.UpperCenter);
    }

    public void ButtonExit()
    {
        // Back steps one level: from the food panel to the category menu, and from the menu out of
        // the shop.
        if (panelfooddown.activeSelf)
        {
            HidePanelFood();
            ShowPanelShop();

        }
        else if (panelshop.activeSelf)
        {
       
            // Clears the cart clones, then restores the HUD and the common panel of whichever room
            // the player is in, and returns the animal state machine to Idle.
            CleanSnapFood();
            Hide();
            if (UIHUD.instance)
                UIHUD.Show();
            if (PlayerStateManager.instance && PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.OutDoor)
                if (UIOutDoor.instance)
                    UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(true);
            if (PlayerStateManager.instance && PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.LivingRoom)
                if (UILivingRoom.instance)
                    UILivingRoom.instance.transform.Find("Panel_Common").gameObject.SetActive(true);
            if (MouseZoon.instance) MouseZoon.instance.Start();
            SoundsManager.Instance.ButtonClick();
            RepeatStateMachine repeatStateMachine = FindObjectOfType<RepeatStateMachine>();
            if (repeatStateMachine)
                repeatStateMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;

        }
    }

    private void ShowPanelShop()
    {
        panelshop.SetActive(true);
        panelshop.transform.Find("Panel").transform.Find("FoodShopBg").transform.DOLocalMoveX(0.0f, 0.4f, true).SetDelay(0.1f);
        // An entry in buttonshop_list is hidden once the saved level reaches that category's
        // threshold. For example, at level 6 the entries for thresholds 0, 0 and 5 are hidden, and
        // the ones for 9 and above stay visible.
        for (int i = 0; i < buttonshop_list.Length; i++)
        {

            if (PlayerPrefsKey.GetGameCurrentLevelData() >= _panel_lock[i])
            {

                buttonshop_list[i].SetActive(false);
            }
            else
            {

                buttonshop_list[i].SetActive(true);
            }
        }
    }

    private void HidePanelShop()
    {
        // The menu slides off to x = -600 and is only deactivated when the tween completes, so the
        // slide stays visible.
        panelshop.transform.Find("Panel").transform.Find("FoodShopBg").transform.DOLocalMoveX(-600, 0.4f, true).OnComplete(() => { PanelShopMoveEnd(false); });
    }

    private void PanelShopMoveEnd(bool _is_value)
    {
        panelshop.SetActive(_is_value);
    }

    private void ShowPanelFood()
    {

        panelfooddown.SetActive(true);
    }

    private void HidePanelFood()
    {
        panelfooddown.SetActive(false);
    }

    public void ButtonLeft()
    {
        SoundsManager.Instance.ButtonClick();
        // Wraps around: stepping left from index 0 lands on the last entry of foodlist. Mode 1
        // then slides the new panel in.
        current_panel_tag--;
        if (current_panel_tag < 0)
        {
            current_panel_tag = foodlist.Length - 1;
        }

        ShowPanelFoodList(1);
    }

    public void ButtonRight()
    {
        SoundsManager.Instance.ButtonClick();
        // Wraps from the last entry back to 0. Mode 2 slides the new panel in from the other
        // direction.
        current_panel_tag++;
        if (current_panel_tag > foodlist.Length - 1)
        {
            current_panel_tag = 0;
        }
        ShowPanelFoodList(2);
    }

    public void ButtonFood(UILabel _label)
    {
        // The label's object name is a 1-based category number. For example, a label named "3"
        // gives index 2 (Fruit), and mode 3 shows it with no slide.
        current_panel_tag = int.Parse(_label.name) - 1;
        HidePanelShop();
        ShowPanelFood();
        ShowPanelFoodList(3);
    }

    /// <summary>
    /// _move_tag selects the transition: 1 after ButtonLeft, 2 after ButtonRight, and any other
    /// value places the panel directly.
    /// </summary>
    private void ShowPanelFoodList(int _move_tag)
    {
        if (current_panel_tag != 0)
        {
			foodlistobj.SetActive(true);
			foodsyrupobj.SetActive(false);
            panelfoodlist.SetActive(true);
            // The ad-reward point only appears when a rewarded video is ready to play.
            if (Advertisement.IsReady("rewardedVideo"))

            {
                AdsFoodPoint.SetActive(true);
            }
            else
            {
                AdsFoodPoint.SetActive(false);
            }

            panelfoodsyrup.SetActive(false);
            cart.SetActive(true);

        }
        else
        {
            // The syrup panel refreshes its counts and hides the cart, so nothing can be dropped
            // into it there.
            ChangeSpecialFoodNum();
			foodlistobj.SetActive(false);
			foodsyrupobj.SetActive(true);
			panelfoodlist.SetActive(false);
            panelfoodsyrup.SetActive(true);

            cart.SetActive(false);
        }


        // A locked category is still shown, with an overlay that names its unlock level, such as
        // "Level 9 Unlock" for index 3.
        if (PlayerPrefsKey.GetGameCurrentLevelData() >= _panel_lock[current_panel_tag])
        {
            panellock.SetActive(false);
        }
        else
        {
            panellock.SetActive(true);
            panellock.transform.Find("Label").GetComponent<UILabel>().text = "Level " + _panel_lock[current_panel_tag] + " Unlock";
        }

        _panelfoodlabel.text = _down_label[current_panel_tag];

        if (_move_tag == 1)
        {
            // The panel shown before the step is current_panel_tag + 1, wrapped to 0. It slides
            // out to x = 5 and is deactivated when its tween completes.
            foodlist[current_panel_tag].SetActive(true);
            foodlist[current_panel_tag].transform.position = new Vector3(5, 0, 0);
            foodlist[current_panel_tag].transform.DOLocalMoveX(0, 0.4f);
            int left_tag=current_panel_tag+1;
            if(left_tag>=foodlist.Length)
            {
                left_tag = 0;
            }
            foodlist[left_tag].transform.DOLocalMoveX(5, 0.4f).OnComplete(() => FoodListMoveEnd(foodlist[left_tag]));

            if (cart.activeSelf)
            {
                cart.transform.DOShakePosition(0.4f, new Vector3(1, 0, 0), 1, 90, false);
            }

        }
        else if (_move_tag == 2)
        {
            foodlist[current_panel_tag].SetActive(true);
            foodlist[current_panel_tag].transform.localPosition = new Vector3(5, 0, 0);
            foodlist[current_panel_tag].transform.DOLocalMoveX(0, 0.4f);

            // Here the panel shown before the step is current_panel_tag - 1, wrapped to the last
            // index. It slides out to x = -5.
            int right_tag = current_panel_tag - 1;
            if (right_tag < 0)
            {
                right_tag = foodlist.Length - 1;
            }
            foodlist[right_tag].transform.DOLocalMoveX(-5, 0.4f).OnComplete(() => FoodListMoveEnd(foodlist[right_tag]));
            if (cart.activeSelf)
            {
                cart.transform.DOShakePosition(0.4f, new Vector3(-1,0,0), 1, 90, false);
            }
        }
        else
        {
            // Direct entry from the menu shows only the chosen panel, centred, and deactivates all
            // the others.
            for (int i = 0; i < foodlist.Length; i++)
            {
                if (i == current_panel_tag)
                {

                    foodlist[i].SetActive(true);
                    foodlist[i].transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {

                    foodlist[i].SetActive(false);
                }
            }
        }
    }

    private void FoodListMoveEnd(GameObject _obj)
    {
        _obj.SetActive(false);
    }

    public void AddSnapFood(GameObject _obj)
    {
        // The clone is parented to the cart but keeps the source's world position, then jumps once
        // (power 3, 0.6 s) to a random point above the cart. That point is offset by -0.5 to 0.5
        // in x and 1.2 to 1.7 in y.
        GameObject _snap = Instantiate(_obj);
        _snap.transform.parent = cart.transform;
        _snap.transform.position = _obj.transform.position;
        _snap.transform.DOJump((cart.transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 1.2f + UnityEngine.Random.Range(0.0f, 0.5f), 0)), 3, 1, 0.6f);
        snap_food_list.Add(_snap);
    }

    private void CleanSnapFood()
    {
        foreach (GameObject _g in snap_food_list)
        {
            Destroy(_g);
        }
        snap_food_list.Clear();

    }

    /// <summary>
    /// Each count comes from saved data under its syrup key, and FoodNum decides whether its badge
    /// is visible.
    /// </summary>
    public void ChangeSpecialFoodNum()
	{
        FoodNum(specialfoodA, PlayerPrefsKey.GetCurrentFoodNum("SyrupRecoverAll"));
		FoodNum(specialfoodB, PlayerPrefsKey.GetCurrentFoodNum("SyrupEnergy"));
		FoodNum(specialfoodC, PlayerPrefsKey.GetCurrentFoodNum("SyrupHungry"));

    }

    private void FoodNum(UILabel _lable, int _num)
    { 
		// A zero or negative count hides the label's parent, so no "0" badge is shown.
		if (_num <= 0)
		{
			_lable.transform.parent.gameObject.SetActive(false);
		}
        else
		{
			_lable.transform.parent.gameObject.SetActive(true);
			_lable.text = _num.ToString();
        }
    }
}
