/*
 * Drives the menu buttons of the draw-line game: scene loading, an exit-confirm panel and leaving
 * from the result panel. Escape either runs the exit steps, when the result panel is already
 * showing, or pauses the manager through is_rune and opens the confirm panel. Yes swaps the
 * confirm panel for the result panel; No restores is_rune and hides it. instance points to the
 * most recently woken copy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using GameDrawLine;

[DisallowMultipleComponent]
public class UIEvents : MonoBehaviour {

    public static UIEvents instance;

    public GameObject _obj_result;
    public GameObject _obj_isexit;
    public GameDrawLine.GameManager _manager;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            ButtonIsExitGame();
        }
    }

    public void LoadGameScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }

    /// <summary>
    /// Loads the same GameDrawLine scene as LoadGameScene.
    /// </summary>
    public void LoadNextScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }

    IEnumerator LoadSceneAsync(string sceneName)
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
            // Yields one frame per pass until the load completes.
            while (!async.isDone)
            {
                yield return 0;
            }

        }
    }

    public void ButtonIsExitGame()
    {
        if (_obj_result.activeSelf == true)
        {
            BackTOSelectGameScene();
        }
        else
        {
            _manager.is_rune = false;
            _obj_isexit.SetActive(true);
        }
    }

    public void ButtonYes()
    {
        _obj_isexit.SetActive(false);
        _obj_result.SetActive(true);
    }


    public void ButtonNo()
    {
        _manager.is_rune = true;
        _obj_isexit.SetActive(false);
    }

    public void BackTOSelectGameScene()
    {
        ExitLittleGame();
    }

    /// <summary>
    /// Records the start time, credits the current coins, then asks for an interstitial ad tagged
    /// Games.
    /// </summary>
    void ExitLittleGame()
    {
        AddHappyValue();
        PlayerPrefsKey.AddGameCoins(GameDrawLineData.Current_Coin);
        MobileAdsManager.main.ShowInterstitialAds("Games");
    }
    void AddHappyValue() {
        LittleGameData.Game_Start_Time = Time.time;
    }
}
