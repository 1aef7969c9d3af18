/*
 * Runs one round of the brick game along with its score, coin and result UI. Start caches every
 * Block and Ball once. Update then moves through NotStarted, Playing and Failed or Completed: a
 * click away from the UI launches the balls, and each frame of play polls the blocks'
 * BlockIsDestroyed flags and looks for any remaining Ball. Other scripts reach this manager
 * through the static instance set in Awake, and Block and EmitParticlesOnHit read and reset the
 * static combo fields. Escape either opens a confirm panel that freezes time or, once results
 * show, leaves the game.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
 
[RequireComponent(typeof(AudioSource))]
public class GameBreakManager : MonoBehaviour {

    public GUIText FeedbackText;
    public string GameNotStartedText;
    public string GameCompletedText;
    public string GameFailedText;

    public AudioClip StartSound;
    public AudioClip FailedSound;

    private GameState currentState;
    private Block[] allBlocks;
    private Ball[] allBalls;

    public GameObject _objresult;
    public GameObject _objmain;
    public GameObject _objissure;
    public UILabel label_score;
    public UILabel label_best_score;
    public UILabel label_coin;
    public UILabel win_you_score;
    public UILabel win_you_coin;
    public UILabel win_best_score;

    public int coin;
   
    public int score;
    public int best_score;
    /// <summary>
    /// Block reads and increments these on each hit, and EmitParticlesOnHit clears them. InitData
    /// leaves them alone, so a reloaded scene keeps their last values.
    /// </summary>
    public static bool is_touched = false;
    public static int touch_count = 0;

    /// <summary>
    /// Awake sets this so collision callbacks on other objects can reach the manager, and a later
    /// manager's Awake would replace it.
    /// </summary>
    public static GameBreakManager instance = null;

    void Awake() {
        instance = this;   
    }

	void Start () {
        Time.timeScale = 1f;
        // The arrays are cached once, so blocks or balls created after Start are neither polled
        // nor launched here.
        allBlocks = FindObjectsOfType(typeof(Block)) as Block[];
        allBalls = FindObjectsOfType(typeof(Ball)) as Ball[];
        SwitchTo(GameState.NotStarted);
        _objresult.SetActive(false);
        _objmain.SetActive(true);
        _objissure.SetActive(false);

        InitData();
	}

    void InitData() {
        coin = 0;
        score = 0;
        // The best score persists through PlayerPrefs, while score and coin start at 0 on every
        // scene load.
        best_score = PlayerPrefs.GetInt("GameBreakBestScore", 0);
        label_score.text = score.ToString();
        label_best_score.text = best_score.ToString();
        win_best_score.text = best_score.ToString();
        label_coin.text = coin.ToString();
    }

    public void SetScore(int num) {
        score += num;

        // Best follows the score live and is saved on each call that reaches or passes it. For
        // example, with best at 40, a score of 35 plus 5 gives 40, and 40 is written again.
        if(score >= best_score) {
            best_score = score;
            PlayerPrefs.SetInt("GameBreakBestScore", best_score);
        }

        label_score.text = score.ToString();
        label_best_score.text = best_score.ToString();
        win_best_score.text = best_score.ToString();
    }

    public void SetCoin(int num) {
        coin += num;
        label_coin.text = coin.ToString();
    }

    private bool IsMouseOverUI {
        get {
            Vector3 mousePosition = Input.mousePosition;
            // This is true when the UICamera raycast hits any UI collider under the mouse, so
            // clicking a button does not also start the round.
            GameObject hit = UICamera.Raycast(mousePosition) ? UICamera.lastHit.collider.gameObject : null;
            if (hit != null)
                return true;
            return false;
        }
    }
	// Update is called once per frame
	void Update () {
        // Escape is checked before the state switch, so it is handled in every state.
        if(Input.GetKeyDown("escape")){
            ButtonIsExitGame();
        }
        switch (currentState) {
            case GameState.NotStarted:
                if(IsMouseOverUI)
                    return;
                if (Input.GetMouseButtonDown (0))
				{
					// Every cached ball is launched, and timeScale returns to 1 in case the
					// confirm panel froze it.
					for(int i = 0; i < allBalls.Length; i++)
						allBalls[i].Launch();
                    Time.timeScale = 1f;
					SwitchTo (GameState.Playing);
				}
                break;
            case GameState.Playing:
                // If no blocks were cached, this stays true and the round completes on the first
                // Playing frame.
                bool allBlocksAreDestroyed = true;
                for(int i = 0; i < allBlocks.Length; i++) {
                    if(!allBlocks[i].BlockIsDestroyed) {
                        allBlocksAreDestroyed = false;
                        break;
                    }                                            
                }
                
                // The round is lost once no Ball object is left in the scene, unless the last
                // block went in the same frame: then only Completed below runs.
                if(FindObjectOfType(typeof(Ball)) == null && !allBlocksAreDestroyed) {
                    SwitchTo(GameState.Failed);
                }
                if(allBlocksAreDestroyed) {
                    SwitchTo(GameState.Completed);
                }
                break;
            case GameState.Failed:
            case GameState.Completed:
            break;
        }
	}
    

    /// <summary>
    /// Stores the state and applies its sound, text and panels. Every call with Completed or Failed
    /// also copies the coin and score to the result labels and passes coin to EarnCoin.
    /// </summary>
    public void SwitchTo(GameState newState) {
        currentState = newState;
        AudioSource audio = GetComponent<AudioSource>();
        switch (currentState) {
            case GameState.NotStarted:
            // The default case shares the NotStarted branch, so any other state shows the
            // not-started text.
            default:
            DisplayText(GameNotStartedText);
            break;
            case GameState.Playing:
                audio.PlayOneShot(StartSound);
                DisplayText(String.Empty);
                break;
            case GameState.Completed:
                audio.PlayOneShot(StartSound);
                DisplayText(GameCompletedText);
                _objresult.SetActive(true);
                _objmain.SetActive(false);
                win_you_coin.text = coin.ToString();
                win_you_score.text = score.ToString();
                EarnCoin();
                break;
            case GameState.Failed:
                audio.PlayOneShot(FailedSound);
                DisplayText(GameFailedText);
                _objresult.SetActive(true);
                _objmain.SetActive(false);
                win_you_coin.text = coin.ToString();
                win_you_score.text = score.ToString();
                EarnCoin();
                break;
        }
    }

    private void DisplayText(string text) {
        FeedbackText.text =text;
    }

    IEnumerator RestartAfter(float seconds) {
        yield return new WaitForSeconds(seconds);
        Restart();
    }

    public void Restart() {
    // Load the current scene from the start (restart)
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ButtonIsExitGame() {
        // When the result panel is up, this leaves the game. During NotStarted or Playing it opens
        // the confirm panel and freezes time with timeScale 0. Otherwise it does nothing.
        if(_objresult.activeSelf)
        {
            ExitLittleGame();
        }
        else if (currentState != GameState.Failed && currentState != GameState.Completed)
        {
            _objissure.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void ButtonYes() {
        _objissure.SetActive(false);
        // Yes ends the round as Completed, showing results and passing the coins to EarnCoin. The
        // time scale is left at 0.
        SwitchTo(GameState.Completed);
    }

    public void ButtonNo() {
        _objissure.SetActive(false);
        // No returns to NotStarted with time still frozen. The next click away from the UI calls
        // Launch on every cached ball again and restores timeScale to 1.
        SwitchTo(GameState.NotStarted);
    }

    public void BackTOSelectGameScene() {
        ExitLittleGame();
    }

    private void ExitLittleGame() {
        AddHappyValue();
        // Leaving the game goes through an interstitial ad request tagged "Games".
        MobileAdsManager.main.ShowInterstitialAds("Games");
    }

    private void AddHappyValue() {
    }

    private void EarnCoin() {
        PlayerPrefsKey.AddGameCoins(coin);
    }
}
