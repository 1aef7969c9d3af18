/*
 * Runs the in-level UI of the bubble game: pause, quit prompts, settings, win and lose screens,
 * prop purchase dialogs and rewarded-video offers. Most openers set CommonDataBubble.game_is_pause
 * and show a panel over planbg. Most closers hide the panels and set bgein_time, and Update then
 * clears the pause 0.3 s later and removes the ad view through bullemanage. Hearts and coins are
 * read from GameDataManager. Level loading, prop use and ball resets go through bullemanage. The
 * music and sound flags live in CommonDataBubble and are written to PlayerPrefs when toggled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using MadLevelManager;
using System.Collections.Generic;

namespace MadLevelManager
{

	public class MainLayerManager : MonoBehaviour
	{
		public GameObject planpause;
		public GameObject planbg;
		public GameObject planwin;
		public GameObject planlose;
		public GameObject planquit;
		public GameObject quit_prompt;
		public GameObject quit_prompt2;
		public GameObject planset;
		public GameObject plan_clour;
		public GameObject plan_clean;
		public GameObject plan_bubble;
		public GameObject plan_time;
		public GameObject plan_nolife;
		public GameObject faceBookPanel;
		public GameObject plan_no_coin;
		public GameObject DaoJU;
		public GameObject Exchange;
		public AudioClip btn_click;
		public BubbleManager bullemanage;
		public Animation playPauseAni;
		/// <summary>
		/// Set by closing handlers to start the delayed unpause; while true, Update adds frame time
		/// to time_add.
		/// </summary>
		private bool bgein_time = false;
		private float time_add = 0f;
		/// <summary>
		/// Index 0 is used when game_music is 1 (on) and index 1 when it is 0; sound_image follows
		/// the same rule with game_sound.
		/// </summary>
		public Sprite[] music_image;
		public Sprite[] sound_image;

		private void  Start()
		{	
			// Syncs both settings buttons to the stored flags, schedules the prop buttons for 2 s
			// later, and starts ad initialization only if ads are supported and not yet
			// initialized.
			CommonDataBubble.isNext = false;
			updataMusic ();
			updataSound();
			StartCoroutine(WaitForTime(2.0f));
			if (Advertisement.isSupported) {
				if (!Advertisement.isInitialized) {
					Advertisement.Initialize (Advertisement.gameId);
				}
			}
		}



		/// <summary>
		/// Shows Exchange from level 1 and DaoJU from level 5 after the delay, then unloads unused
		/// assets; it only activates, so a button once shown stays shown here.
		/// </summary>
		IEnumerator WaitForTime (float delay)
		{
			yield return new WaitForSeconds (delay);
			if (CommonDataBubble.level_number>=1) 
			{
				Exchange.SetActive (true);
			}
			if (CommonDataBubble.level_number >= 5) 
			{
				DaoJU.SetActive (true);
			}
			Resources.UnloadUnusedAssets ();
		}

		public void OpenFBLayer(){
		}
	
		public void CloseFBLayer(){
		}

		private void  Update()
		{
			if (bgein_time) 
			{
				// Keeps play paused for about 0.3 s after a panel closes (roughly 18 frames at 60
				// fps), then clears the pause flag and removes the ad view.
				time_add+=Time.deltaTime;
				if (time_add>=0.3)
				{
					bgein_time=false;
					time_add=0;
					CommonDataBubble.game_is_pause=false;
					bullemanage.DestroyAdsView();
				}
			}
			// GetKey is true on every frame the key is held, but once the first frame sets
			// game_is_pause the check below returns early, so the quit panel opens once.
			if (Input.GetKey (KeyCode.Escape)) {
				if (CommonDataBubble.game_is_pause||CommonDataBubble.game_is_end) {
					return;
				}
				// Same guards as gamepause: no quit panel during the guide or while a finger is
				// down.
				if (bullemanage.isGuide||bullemanage.isFingerTouch) {
					return;
				}
				CommonDataBubble.game_is_pause=true;
				planbg.SetActive (true);
				planquit.SetActive (true);
				// costCoin selects which of the two quit prompts is active; the other is always
				// turned off.
				if (bullemanage.costCoin) 
				{
					quit_prompt.SetActive (true);
					quit_prompt2.SetActive (false);
				} else 
				{
					quit_prompt.SetActive (false);
					quit_prompt2.SetActive (true);
				}
			}

		}
	
		/// <summary>
		/// Pause button; refused during the guide or touch, or when already paused or ended. On odd
		/// level numbers (e.g. 3 % 2 == 1) it calls showAds before pausing and muting the music.
		/// </summary>
		public void gamepause()
		{
			if (bullemanage.isFingerTouch||bullemanage.isGuide) {
				return;
			}
		
			if (CommonDataBubble.game_is_pause||CommonDataBubble.game_is_end) {
				return;
			}

			if(CommonDataBubble.level_number%2 ==0)
			{ 

				if (bullemanage.IsInterstisialsAdReady && CommonDataBubble.isAdsShowed == false) {

				}
			}else
			{
				bullemanage.showAds ();
			}

			CommonDataBubble.game_is_pause=true;
			planpause.SetActive (true);
			planbg.SetActive (true);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.PauseMusic();
		}
	
	
	
		/// <summary>
		/// Swaps the pause panel for the quit panel; planbg and the pause flag stay set, and the
		/// prompt is chosen the same way as for Escape in Update.
		/// </summary>
		public void gameexit ()
		{
			Singleton<AudioManager>.Instance.PlaySound (btn_click);
			planpause.SetActive (false);
			planquit.SetActive (true);
			if (bullemanage.costCoin) 
			{
				quit_prompt.SetActive (true);
				quit_prompt2.SetActive (false);
			} else 
			{
				quit_prompt.SetActive (false);
				quit_prompt2.SetActive (true);
			}
		}
	
		/// <summary>
		/// Swaps the pause panel for the settings panel without leaving the pause.
		/// </summary>
		public void gameset ()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			planpause.SetActive(false);
			planset.SetActive(true);
		}
	
		/// <summary>
		/// Leaves the level: stops music, removes the ad view and loads the Games scene;
		/// gameExitBack and gameFaildBack below do exactly the same.
		/// </summary>
		public void gameback ()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.stopMusic();
			bullemanage.DestroyAdsView ();
			SceneManager.LoadScene("Games");
		}
		public void gameExitBack(){
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.stopMusic();
			bullemanage.DestroyAdsView ();
			SceneManager.LoadScene("Games");
		}
		public void gameFaildBack()
		{
		    Singleton<AudioManager> .Instance.PlaySound(btn_click);
			Singleton<AudioManager> .Instance.stopMusic();
			bullemanage.DestroyAdsView ();
			SceneManager.LoadScene("Games");
		}

		/// <summary>
		/// Plays the pause-out animation rather than hiding planpause directly; the pause flag is
		/// left for Update to clear after 0.3 s.
		/// </summary>
		public void gamepausecontinue()
		{
			bgein_time = true;
			playPauseAni.Play ("PlayScenePauseOut");
			planbg.SetActive(false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
		}

		/// <summary>
		/// Closes the quit panel together with planpause and planbg, then resumes through the
		/// delayed unpause.
		/// </summary>
		public void gameexitcontinue()
		{
			bgein_time = true;
			planbg.SetActive(false);
			planpause.SetActive(false);
			planquit.SetActive(false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
		}
	
		public void gamesetcontinue()
		{
			bgein_time = true;
			planbg.SetActive(false);
			planpause.SetActive(false);
			planset.SetActive(false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
		}
	
		/// <summary>
		/// Retry from pause. Panels are hidden first; with no hearts the no-life panel and planbg
		/// come back and the game stays paused. Otherwise the level is loaded through bullemanage
		/// without changing level_number.
		/// </summary>
		public void gamePausereset()
		{
			planpause.SetActive(false);
			planbg.SetActive(false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			// A heart count of 0 or below blocks the retry.
			if (Singleton<GameDataManager>.Instance.getHeartNumber() <= 0) {
				plan_nolife.SetActive (true);
				planbg.SetActive (true);
			} else {
				bullemanage.LoadNextLevel ();
				bgein_time = true;
			}
		}

		/// <summary>
		/// Same outcome as gamePausereset, with the music resumed before the panels are hidden.
		/// </summary>
		public void gamePauseAgain()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			planpause.SetActive(false);
			planbg.SetActive(false);
			if (Singleton<GameDataManager>.Instance.getHeartNumber() <= 0) {
				plan_nolife.SetActive (true);
				planbg.SetActive (true);
			} else {
				bgein_time = true;
				planpause.SetActive (false);
				planbg.SetActive (false);
				bullemanage.LoadNextLevel ();
			}
			
		}

		/// <summary>
		/// Retry from the lose panel. Like gamePausereset, but the ad view is removed before
		/// loading when hearts remain.
		/// </summary>
		public void gameLoseAgain()
		{
			planlose.SetActive(false);
			planbg.SetActive(false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			if (Singleton<GameDataManager>.Instance.getHeartNumber() <= 0) {
				plan_nolife.SetActive (true);
				planbg.SetActive (true);
			} else {
				bullemanage.DestroyAdsView ();
				bullemanage.LoadNextLevel ();
				bgein_time = true;
			}
			
		}

		/// <summary>
		/// Offers a rewarded video whose result goes to HandleShowResult. If none is ready it only
		/// starts initialization, so the player has to press again.
		/// </summary>
		public void gameLoseReward()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			bullemanage.DestroyAdsView ();
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			} else if (Advertisement.isSupported) {
				Advertisement.Initialize (Advertisement.gameId);
			}
			
		}

		/// <summary>
		/// Runs only when the video finished. It hides the lose panel and reloads without any heart
		/// check, then sets AdsReward on bullemanage.
		/// </summary>
		void LoseRewardAgain()
		{
			bgein_time = true;
			planlose.SetActive(false);
			planbg.SetActive(false);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			bullemanage.LoadNextLevel ();
			bgein_time = true;
			bullemanage.AdsReward = true;
		}
		/// <summary>
		/// Skipped and Failed only log, so the lose panel stays open.
		/// </summary>
		void HandleShowResult (ShowResult result)
		{
			switch (result) {
			case ShowResult.Finished:
				LoseRewardAgain ();
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// Out of lives: removes the ad view and loads SmallGamesScene.
		/// </summary>
		public void NoLifeOk(){
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			bullemanage.DestroyAdsView ();
			SceneManager.LoadScene("SmallGamesScene");
		}

		/// <summary>
		/// Win panel's next button. With hearts left it loads through bullemanage and reruns
		/// WaitForTime, so the prop buttons follow level_number 2 s later.
		/// </summary>
		public void gamenext()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			planwin.SetActive(false);
			planbg.SetActive(false);
			if (Singleton<GameDataManager>.Instance.getHeartNumber () <= 0)
			{
				plan_nolife.SetActive (true);
				planbg.SetActive (true);
			} else {
				bgein_time = true;
				planwin.SetActive (false);
				planbg.SetActive (false);
				bullemanage.LoadNextLevel ();
				StartCoroutine(WaitForTime(2.0f));
			}
		}
		/// <summary>
		/// Also clears UI_win_isvisble and adds one heart, and it does not check the heart count
		/// first.
		/// </summary>
		void gameDealyNext()
		{
			bgein_time = true;
			planwin.SetActive(false);
			CommonDataBubble.UI_win_isvisble = false;
			planbg.SetActive(false);
			bullemanage.LoadNextLevel ();
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			Singleton<AudioManager>.Instance.UnpauseMusic();
			Singleton<GameDataManager>.Instance.AddHeartNumber (1);
		}

		/// <summary>
		/// Sets all four UIButton states to one sprite name, so the icon looks the same when
		/// hovered or pressed. A game_music value other than 0 or 1 leaves the button untouched.
		/// </summary>
		public void updataMusic()
		{
			// Transform.Find without a path searches only direct children of planset, so
			// Buttonmusic must sit directly under it.
			GameObject music_obj = planset.transform.Find ("Buttonmusic").gameObject;
			UIButton button = music_obj.GetComponent<UIButton> ();
			if (CommonDataBubble.game_music == 1) {
				button.normalSprite = music_image [0].name;
				button.hoverSprite = music_image [0].name;

				button.pressedSprite = music_image [0].name;
				button.disabledSprite = music_image [0].name;
			} else if (CommonDataBubble.game_music == 0) {
				
				button.normalSprite = music_image [1].name;
				button.hoverSprite = music_image [1].name;
				button.pressedSprite = music_image [1].name;
				button.disabledSprite = music_image [1].name;
			}
		}

		public void updataSound()
		{
			GameObject sound_obj = planset.transform.Find ("Buttonsound").gameObject;
			UIButton button = sound_obj.GetComponent<UIButton> ();
			if (CommonDataBubble.game_sound == 1) {
				button.normalSprite = sound_image [0].name;
				button.hoverSprite = sound_image [0].name;

				button.pressedSprite = sound_image [0].name;
				button.disabledSprite = sound_image [0].name;
			} else if (CommonDataBubble.game_sound == 0) {

				button.normalSprite = sound_image [1].name;
				button.hoverSprite = sound_image [1].name;
				button.pressedSprite = sound_image [1].name;
				button.disabledSprite = sound_image [1].name;
			}
		}

		/// <summary>
		/// Flips game_music between 1 and 0; turning it on also resumes and restarts background
		/// music via bullemanage. The new value is saved under Paopao_music before the icon is
		/// refreshed.
		/// </summary>
		public void ToggleMusic()
		{
			Singleton<AudioManager> .Instance.PlaySound(btn_click);

			if (CommonDataBubble.game_music == 1) {
			
				CommonDataBubble.game_music = 0 ;
				Singleton<AudioManager>.Instance.stopMusic();
			} else if (CommonDataBubble.game_music == 0){ 
				CommonDataBubble.game_music = 1 ;
				Singleton<AudioManager>.Instance.UnpauseMusic();
				bullemanage.playBgAndMusic ();
			}
			PlayerPrefs.SetInt ("Paopao_music", CommonDataBubble.game_music);
			updataMusic ();
		}
		
		/// <summary>
		/// Only the flag and icon change here; the value is saved under Paopao_Sound.
		/// </summary>
		public void ToggleSound()
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			if (CommonDataBubble.game_sound == 1) {
				
				CommonDataBubble.game_sound = 0 ;
			} else if (CommonDataBubble.game_sound == 0){ 
				CommonDataBubble.game_sound = 1 ;
			}
			updataSound ();
			PlayerPrefs.SetInt ("Paopao_Sound", CommonDataBubble.game_sound);

		}

		//交换子弹
		public void ExchangeBull()
		{
			Singleton<AudioManager>.Instance.PlaySound (btn_click);
			// The click sound plays even when the swap is refused because play is paused or a shot
			// is already fired.
			if (CommonDataBubble.game_is_pause ||bullemanage._fired) {
				return;
			}
			// Pauses at once; bgein_time lifts the pause 0.3 s later.
			bgein_time = true;
			CommonDataBubble.game_is_pause = true;
			bullemanage.ExchangeBull ();
		}
		/// <summary>
		/// Button entry points: tag 11 is the clean prop and tag 12 the clour prop.
		/// </summary>
		public void ExchangeShootBull_11()
		{
			ExchangeShootBull (11);
		}
		public void ExchangeShootBull_12()
		{
			ExchangeShootBull (12);
		}

		/// <summary>
		/// Uses a prop bubble. With stock above zero, the tag goes to bullemanage and the delayed
		/// unpause starts. With no stock, the matching buy panel opens and play stays paused until
		/// that panel is closed.
		/// </summary>
		private void ExchangeShootBull(int tag)
		{
			// These checks come before the click sound, so a refused press stays silent.
			if (bullemanage.isGuide||bullemanage._fired) {
				return;
			}
			Singleton<AudioManager>.Instance.PlaySound (btn_click);
			if (CommonDataBubble.game_is_pause) {
				return;
			}
			CommonDataBubble.game_is_pause = true;
			int current_bull_num = 0;
			int num_coin = Singleton<GameDataManager> .Instance.getCoinCountNumber ();
			if (tag==11) {
				current_bull_num = Singleton<GameDataManager> .Instance.getNumCleanBull ();
				if (current_bull_num<= 0) {
					GameObject obj_buy = plan_clean.transform.Find ("Buttonbuy").gameObject;
					GameObject obj_noMoney = plan_clean.transform.Find ("NagtiveButton").gameObject;
					plan_clean.SetActive (true);
					planbg.SetActive (true);
					// Fewer than 10 coins shows only NagtiveButton, e.g. 9 coins; 10 or more shows
					// only Buttonbuy.
					if (num_coin < 10) {
						obj_noMoney.SetActive (true);
						obj_buy.SetActive (false);
					} else {
						obj_buy.SetActive (true);
						obj_noMoney.SetActive (false);
					}
				} else {
					bgein_time = true;
					bullemanage.ExchangeShootBull (tag);
				}
			} else if (tag ==12) {
				current_bull_num = Singleton<GameDataManager> .Instance.getNumClourBull ();
				if (current_bull_num<= 0) {
					GameObject obj_buy = plan_clour.transform.Find ("Buttonbuy").gameObject;
					GameObject obj_noMoney = plan_clour.transform.Find ("NagtiveButton").gameObject;
					plan_clour.SetActive (true);
					planbg.SetActive (true);
					if (num_coin < 10) {
						obj_noMoney.SetActive (true);
						obj_buy.SetActive (false);
					} else {
						obj_buy.SetActive (true);
						obj_noMoney.SetActive (false);
					}
				} else {
					bgein_time = true;
					bullemanage.ExchangeShootBull (tag);
				}
			}
		}
		//关闭购买界面
		public void ClosePlanBuyClean()
		{
			// Hiding the panel also starts the delayed unpause set when the panel opened.
			bgein_time = true;
			plan_clean.SetActive (false);
			planbg.SetActive (false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
		}
		//关闭购买界面
		public void ClosePlanBuyClour()
		{
			bgein_time = true;
			plan_clour.SetActive (false);
			planbg.SetActive (false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
		}
		/// <summary>
		/// Buys one clean prop for G.price_props coins; ChangeCleanBallNum takes the count change
		/// and the coin change. The panel closes afterwards whether or not the coins were enough.
		/// </summary>
		public void Plan_buy_Clean()
		{

			int num_coin = Singleton<GameDataManager> .Instance.getCoinCountNumber ();
			if (num_coin >=G.price_props) {
				bullemanage.ChangeCleanBallNum (1,-G.price_props);
			} else {

			}
			ClosePlanBuyClean ();
		}
		/// <summary>
		/// Same as Plan_buy_Clean for the clour prop.
		/// </summary>
		public void Plan_buy_clour()
		{
			
			int num_coin = Singleton<GameDataManager> .Instance.getCoinCountNumber ();
			if (num_coin >=G.price_props) {
				bullemanage.ChangeClourBallNum (1,-G.price_props);
			} else {
				
			}
			ClosePlanBuyClour ();
		}

		/// <summary>
		/// Generic close for a panel passed in from the UI event; it leaves planbg and the pause
		/// flag as they are.
		/// </summary>
		public void Close_panel(GameObject gameobject)
		{
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			gameobject.SetActive (false);
		}

		/// <summary>
		/// Pays G.price_bubbles to reset the ball data. When short of coins it shows plan_no_coin
		/// and sets iswinorlose, and the coroutine hides the panel 2 s later and calls
		/// CancerPlayBuy. In both cases ClosePlanBuyBubbles runs at once.
		/// </summary>
		public void Plan_buy_bubbles()
		{
			int num_coin = Singleton<GameDataManager> .Instance.getCoinCountNumber ();
			if (num_coin >=G.price_bubbles) {
				Singleton<GameDataManager> .Instance.AddCoinNumber (-G.price_bubbles);
				bullemanage.resetbuyBallData ();
			} else {
				plan_no_coin.SetActive (true);
				bullemanage.iswinorlose = true;
				StartCoroutine ("hide_panel_no_coin");
			}
			ClosePlanBuyBubbles ();
		}
		IEnumerator hide_panel_no_coin()
		{
			yield return new WaitForSeconds(2f);
			plan_no_coin.SetActive (false);
			bullemanage.CancerPlayBuy();
		}
		/// <summary>
		/// Same ad flow as gameLoseReward, but initialization is started only if not yet done; a
		/// finished video resets the ball data with no coin charge.
		/// </summary>
		public void BuyBubbleReward(){
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			bullemanage.DestroyAdsView ();
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResultBuy };
				Advertisement.Show ("rewardedVideo", options);
			} else if (Advertisement.isSupported && Advertisement.isInitialized == false) {
				Advertisement.Initialize (Advertisement.gameId);
			}
		}
		void BuyBubbleAgain(){
			bullemanage.resetbuyBallData ();
			ClosePlanBuyBubbles ();
		}
		void HandleShowResultBuy (ShowResult result)
		{
			switch (result) {
			case ShowResult.Finished:
				BuyBubbleAgain ();
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Time-mode counterpart of Plan_buy_bubbles; it also charges G.price_bubbles and then
		/// calls resetbuyTimeData.
		/// </summary>
		public void Plan_buy_times()
		{
			int num_coin = Singleton<GameDataManager> .Instance.getCoinCountNumber ();
			if (num_coin >=G.price_bubbles) {
				Singleton<GameDataManager> .Instance.AddCoinNumber (-G.price_bubbles);
				bullemanage.resetbuyTimeData ();
			} else {
				plan_no_coin.SetActive (true);
				bullemanage.iswinorlose = true;
				StartCoroutine ("hide_panel_no_coin");
			}
			ClosePlanBuyTimes ();
		}
		/// <summary>
		/// Rewarded-video path for extra time; HandleShowResultBuyTime acts only on Finished.
		/// </summary>
		public void BuyTimeReward(){
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
			bullemanage.DestroyAdsView ();
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResultBuyTime };
				Advertisement.Show ("rewardedVideo", options);
			} else if (Advertisement.isSupported && Advertisement.isInitialized == false) {
				Advertisement.Initialize (Advertisement.gameId);
			}
		}
		void BuyTimeAgain(){
			bullemanage.resetbuyTimeData ();
			ClosePlanBuyTimes ();
		}
		void HandleShowResultBuyTime (ShowResult result)
		{
			switch (result) {
			case ShowResult.Finished:
				BuyTimeAgain ();
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				break;
			default:
				break;
			}
		}
		//关闭购买界面
		public void ClosePlanBuyBubbles()
		{
			// Also starts the delayed unpause, like the other close handlers.
			bgein_time = true;
			plan_bubble.SetActive (false);
			planbg.SetActive (false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
		}
		//关闭购买界面
		public void ClosePlanBuyTimes()
		{
			bgein_time = true;
			plan_time.SetActive (false);
			planbg.SetActive (false);
			Singleton<AudioManager>.Instance.PlaySound(btn_click);
		}

		/// <summary>
		/// Hides the buy panel for the current mode: plan_time for the 限时挑战 type and plan_bubble
		/// for the others. It then calls CancerPlayBuy and leaves planbg untouched.
		/// </summary>
		public void cancelPlanBuy()
		{
			if (CommonDataBubble.current_game_type == CommonDataBubble.GAME_TYPE.限时挑战) {
				plan_time.SetActive (false);
			} else {
				plan_bubble.SetActive (false);
			}
			bullemanage.CancerPlayBuy ();
		}

		public void ShareButton() 
		{
        }
        /// <summary>
        /// Opens a fixed store page through the platform's URL handler.
        /// </summary>
        public void ExitLikePet()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.pet.mania.puzzle");
        }
		//下一关
		public void LoadNextLevel()
		{
			// Advances level_number before bullemanage loads, unlike the retry handlers above,
			// which leave it unchanged.
			CommonDataBubble.level_number ++;
			bullemanage.LoadNextLevel();
		}
		
		#region Google +
		public void GooglePlusBtnClicked()
		{
		}
		#endregion

		void OnDestroy(){
			// Drops the reference to the BubbleManager when this component is destroyed.
			bullemanage = null;
		}
	}
}
