/*
 * Shows the level panel with the pet's name, current level, a size label and a row of level
 * buttons, and slides a top panel in and out with a TweenPosition. Awake sets the static instance
 * that Show and Hide depend on. Start records the top panel's resting position, which every later
 * slide returns to. The static is_on stops _Show from running again until _Hide clears it.
 */
using UnityEngine;

public class UIPanelLevel : MonoBehaviour
{
	public static bool is_on;
	public GameObject _game_obj;
	public UILabel input_text;

	public UILabel current_level;
	public UILabel current_size;

	public Transform panel_top;
	public Transform panel_top_move;

	public GameObject[] buttonlevel;

	public GameObject scrollview;
	public GameObject buttonhide;

	/// <summary>
	/// The resting position of panel_top, captured in Start before any slide.
	/// </summary>
	Vector3 last_position = Vector3.zero;

	void Awake(){
		instance = this;
	}

	void Start(){
		SureName ();

		last_position = panel_top.localPosition;
	}

	void PlayAnimation(bool _ishide = false){
		if (PlayerStateManager.instance) {
			current_level.text = PlayerStateManager.instance.CurrentLevel.ToString ();

			// Size tiers: level 1 or less is "Baby", 2–10 is "Child", 11–18 is "Big Child" and
			// anything above 18 is "Adult"; level 12, for example, gives "Big Child".
			if (PlayerStateManager.instance.CurrentLevel <= 1) {
				current_size.text = "Baby";
			} else if (PlayerStateManager.instance.CurrentLevel <= 10) {
				current_size.text = "Child";
			} else if (PlayerStateManager.instance.CurrentLevel <= 18) {
				current_size.text = "Big Child";
			} else {
				current_size.text = "Adult";
			}
		}

		TweenPosition tweenpos = panel_top.GetComponent<TweenPosition> ();
		tweenpos.enabled = true;

		// Hiding slides from wherever the panel is now back to its resting spot. Showing always
		// starts at the resting spot and ends at panel_top_move.
		if (_ishide) {
			//hide
			tweenpos.from = new Vector3 (panel_top.localPosition.x, panel_top.localPosition.y, panel_top.localPosition.z);
			tweenpos.to = last_position;
		} else {
			//show
			tweenpos.from = new Vector3 (last_position.x, last_position.y, last_position.z);
			tweenpos.to = panel_top_move.localPosition;
		}

		// The tween is rewound before it plays, so a reused tween starts from the new from value.
		tweenpos.ResetToBeginning ();
		tweenpos.PlayForward ();
	}

	public static UIPanelLevel instance = null;
	public static void Show()
	{
		instance._Show ();
	}
	public void _Show()
	{
		if(_game_obj!=null&&!is_on)
		{
			if (MobileAdsManager.main) {
				MobileAdsManager.main.HideBannerAds ();
			}
			_game_obj.SetActive(true);
			input_text.text = PlayerPrefsKey.GetGamePetNameData();
			is_on=true;

			ButtonLevelVisible();
		}
	}
	public static void Hide()
	{
		instance._Hide ();
	}
	public void _Hide()
	{
		if (MobileAdsManager.main) {
			MobileAdsManager.main.ShowBannerAds (TextAnchor.UpperCenter);
		}
		base.gameObject.SetActive(false);
		is_on=false;

		HideMiddlePanel ();
	}

	void ButtonLevelVisible ()
	{
		// Converts the saved 1-based level to a button index. At level 6, num is 5: buttons 0–4
		// get "LevelUnLock", button 5 gets "LevelSelect", buttons 6 onward get "LevelLock", and
		// the child "Sprite" is hidden on the first six.
		int num = PlayerPrefsKey.GetGameCurrentLevelData () - 1;

		// The scroll view is centred on the current button only from the fifth button onward.
		if (num >= 4) {
			scrollview.GetComponentInChildren<UICenterOnChild> ().CenterOn (buttonlevel [num].transform);
		}
		for (int i = 0; i < buttonlevel.Length; i++) {

			UIButton but = buttonlevel [i].GetComponent<UIButton> ();

			if (i > num) {
				but.normalSprite = "LevelLock";
			}else if (i == num) {
				buttonlevel [i].transform.Find ("Sprite").gameObject.SetActive(false);
				but.normalSprite = "LevelSelect";
			} else {
				buttonlevel [i].transform.Find ("Sprite").gameObject.SetActive(false);
				but.normalSprite = "LevelUnLock";
			}
		}
	}

	public void ShowMiddlePanle ()
	{
		// If buttonhide is already visible, a further call opens the name panel instead of sliding
		// again.
		if (buttonhide && buttonhide.activeSelf) {
			UIHUD.instance.LoadName._Show();
		} else {
			if (buttonhide) {
				buttonhide.SetActive (true);
			}
			PlayAnimation (false);
		}
	}

	public void HideMiddlePanel ()
	{
		if (buttonhide) {
			buttonhide.SetActive (false);
		}
		PlayAnimation (true);
	}

	//关闭这个panellevel
	public void ClosePanelLevel()
	{
		Hide ();
	}

	public void SureName()
	{
		input_text.text =  PlayerPrefsKey.GetGamePetNameData();
	}

	//点击button显示截止本级的信息
	public void ButtonShowLevelInfo(UILabel _label)
	{
		// Taps on level 1 or below are ignored. Any other level opens the upgrade panel in view
		// mode, which grants no coins.
		if (int.Parse (_label.text) <= 1) {
			return;
		}
		UIHUD.instance.UpGrade.gameObject.SetActive (true);
		UIHUD.instance.UpGrade._Show (false, int.Parse (_label.text));
	}
}
