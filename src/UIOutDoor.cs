/*
 * Drives the outdoor scene's UI: a delayed banner ad, animation buttons (one of them gated behind
 * a rewarded video), store links, rate and share actions, an exit popup and a switch to the
 * "Games" scene. Awake publishes the component through the static instance and caps the frame rate
 * at 30. The popups pause the game by setting Time.timeScale to 0, and their close methods set it
 * back to 1. Update turns the Escape key into closing whichever open panel comes first in a fixed
 * priority list, and opens the exit popup when none is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Area730.CrossPromo;


[ExecuteInEditMode]
public class UIOutDoor : MonoBehaviour
{
	public static UIOutDoor instance;
	public PlayerAniController playerSet;
	public GameObject RatePanel;

	public GameObject ExitPanel;

	public GameObject UnlockPanel;

	public GameObject AdsIcon;

	public GameObject ButtonPoint;

	void Awake(){
		instance = this;
		Application.targetFrameRate = 30;

	}

	/// <summary>
	/// ClickMoreApp indexes this array with the number parsed from a button name, so the buttons
	/// must be named "0" to "21" in this order.
	/// </summary>
	private string[] moreApp = {
		"market://details?id=com.talkingpuppy.bubbles","market://details?id=com.talkingpuppy.runner",
		"market://details?id=com.pet.mania.puzzle","market://details?id=com.lily.times.monkey1.all",
		"market://details?id=com.lily.times.tiger1.all","market://details?id=com.lily.times.chick1.all",
		"market://details?id=com.lily.times.dragon1.all","market://details?id=com.lily.times.pony1.all",
		"market://details?id=com.lily.times.calf1.all","market://details?id=com.lily.times.sheep1.all",
		"market://details?id=com.lily.times.snake1.all","market://details?id=com.lily.times.mouse1.all",
		"market://details?id=com.lily.times.rabbit1.all","market://details?id=com.lily.times.piggy1.all",
		"market://details?id=com.lily.times.dog1.all","market://details?id=com.talkingpet.pop",
		"market://details?id=com.pet.go","market://details?id=com.lily.talking.puppy","market://details?id=com.talking.pony.dash",
		"market://details?id=com.talking.monkey.run","market://details?id=com.talking.petpinball",
		"market://details?id=com.talking.chick.run"
	};

	void Start(){
		// Clears any pause left by a popup's timeScale of 0. The banner request is delayed by one
		// second through Invoke.
		Time.timeScale = 1;
		Invoke ("ShowBannerAds", 1f);
	}

	private void ShowBannerAds ()
	{

		// No banner is shown while the native more-games panel is flagged as open;
		// UIMoreGames.CloseMore clears that flag.
		if (!PlayerPrefsKey.IsShowNativeMore && MobileAdsManager.main != null) {
			MobileAdsManager.main.ShowBannerAds (TextAnchor.UpperCenter);
		}
	}

	public void ClickPlayerAni(string name)
	{
		if (PlayerPrefsKey.IsMouseOverUGUI)
			return;

		// The button name carries the animation number, so a name that is not an integer makes
		// int.Parse throw FormatException.
		int num = int.Parse (name);

		// Animation 4 is locked behind a rewarded video only while AdsIcon is visible. The
		// PlayerPrefs key "Action_4" records a finished video, and once it is set the button plays
		// the animation directly.
		if (num == 4) {

			if (AdsIcon != null && AdsIcon.activeSelf) {

				if (Advertisement.IsReady ("rewardedVideo")  && PlayerPrefs.GetInt("Action_" + name) == 0) {
					// Only ShowResult.Finished unlocks the animation; a skipped or failed video
					// leaves the key at 0 and the icon visible. The animation itself is not played
					// from this callback.
					var options = new ShowOptions {
						resultCallback = result => {
							if (result ==  ShowResult.Finished)
							{
								PlayerPrefs.SetInt ("Action_" + name, 1);

								AdsIcon.SetActive (false);

								if (ButtonPoint != null) {
									// ButtonPoint is hidden only when no further rewarded video is
									// ready.
									if (!Advertisement.IsReady ("rewardedVideo")) {
										ButtonPoint.SetActive (false);
									}
								}
							}
						}
					};

					Advertisement.Show ("rewardedVideo", options);
				} else {
					// If no video is ready or the animation is already unlocked, the cross-promo
					// window opens first when IsFirstMore is set, and then the animation plays.
					if (PlayerPrefsKey.IsFirstMore) {
						CrossPromoController.Instance.ShowPromoWindow ();
					}
					playerSet.ClickAniButton (name);
				}
			} else {
				if (PlayerPrefsKey.IsFirstMore) {
					CrossPromoController.Instance.ShowPromoWindow ();
				}
				playerSet.ClickAniButton (name);
			}
		} else {
			if (PlayerPrefsKey.IsFirstMore) {
				CrossPromoController.Instance.ShowPromoWindow ();
			}
			playerSet.ClickAniButton (name);
		}
	}

	public void ClickMoreApp(string ButtonName)
	{
		if (PlayerPrefsKey.IsMouseOverUGUI)
			return;

		int num = int.Parse(ButtonName);
     
		// moreApp holds 22 URLs, so any number outside 0–21 throws IndexOutOfRangeException.
		Application.OpenURL(moreApp[num]);
	}

	public void ShowRatePanel(){

		if (PlayerPrefsKey.IsMouseOverUGUI)
			return;
		
		Time.timeScale = 0;
		RatePanel.SetActive(true);
	}

	public void CloseRatePanel(){
		Time.timeScale = 1;
		RatePanel.SetActive(false);
	}

	public void Share(){
		// Closing the popup first sets timeScale back to 1 before the share sheet opens.
		CloseRatePanel ();

		DeadMosquito.AndroidGoodies.AGShare.ShareText
		("Share to Friends", 
			"I find a cool Talking Game, the link is market://details?id=" + Application.identifier + 
			" . Wish play with you.Come join me! ", true, 
			"Share via...");
	}

	public void Rate(){
		CloseRatePanel();
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	public void SmallGames(){

		if (PlayerPrefsKey.IsMouseOverUGUI)
			return;
		
		PlayerPrefs.SetString ("PreviousScene", SceneManager.GetActiveScene().name);

		if (MobileAdsManager.main) {
			MobileAdsManager.main.HideBannerAds ();
		}

		// The banner has already been hidden at this point. When an interstitial is ready, it is
		// shown with the "Games" tag; otherwise the scene is loaded directly here.
		if (MobileAdsManager.main && MobileAdsManager.main.IsInterstitialReady) {
			MobileAdsManager.main.ShowInterstitialAds ("Games");
		} else {
			SceneManager.LoadScene ("Games");
		}
	}

	public void ShowExitPanel(){
		Time.timeScale = 0;
		ExitPanel.SetActive(true);
	}

	public void HideExitPanel(){
		Time.timeScale = 1;
		ExitPanel.SetActive(false);
	}

	public void Exit(){
		Time.timeScale = 1;

		if (MobileAdsManager.main) {
			MobileAdsManager.main.DestroyBanner ();
		}

		Application.Quit();
	}

	public void ResetBall(){
		playerSet.ResetBall ();
	}

	/// <summary>
	/// Each Escape press closes one thing, checked in this order: rate popup, exit popup, unlock
	/// popup, the HUD panels, the furniture info panel, the download popup before its parent
	/// more-app panel, and the screenshot panel. The exit popup opens only when all of these are
	/// closed, so two presses in a row open and then close it.
	/// </summary>
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {

			if (RatePanel.activeSelf) {
				CloseRatePanel();
			} else if (ExitPanel.activeSelf) {
				HideExitPanel();
			}else if (UnlockPanel!=null&&UnlockPanel.activeSelf) {
				UnlockPanel.SetActive (false);
			} else if (UIHUD.instance.LoadName.gameObject.activeSelf) {
				UIHUD.instance.LoadName._Hide ();
			}else if (UIHUD.instance.AdsPanel.activeSelf) {
				UIHUD.instance.CloseAdsPanel ();
			}else if (UIHUD.instance.UpGrade.gameObject.activeSelf) {
				UIHUD.instance.UpGrade._Hide ();
			}else if (UIHUD.instance.panellevel.gameObject.activeSelf) {
				UIHUD.instance.panellevel._Hide ();
			}else if (UIHUD.instance.FoodShop.gameObject.activeSelf) {
				UIHUD.instance.FoodShop.ButtonExit ();
			}else if (UIFurnitureInfo.instance._game_obj.activeSelf) {
				UIFurnitureInfo.instance._Hide ();
				UIFurnitureInfo.instance.Buttonback ();
			}else if (UIHUD.instance.MoreAppPanel2.activeSelf) {

				if (UIHUD.instance.DownLoadPanel.activeSelf) {
					UIHUD.instance.DownLoadPanel.SetActive (false);
				} else {
					UIHUD.instance.MoreAppPanel2.SetActive (false);
				}

			}else if (UIHUD.instance.ScreenShot.ScreenShotPanel.activeSelf) {
				UIHUD.instance.ScreenShot.CloseScreenShot ();
			}else {
				ShowExitPanel();
			}
		}

	}
}
