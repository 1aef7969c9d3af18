/*
 * Runs the mini-game selection scene: it shows a banner ad on start, and Escape or ExitGames
 * returns to GameScene. SelectGames remembers the chosen scene and only loads it when the pet's
 * sleep value is above 30. Otherwise an energy panel offers either a rewarded video or a 100-coin
 * purchase. Both routes add 50 sleep, capped at 100, and then retry the remembered scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class UIGames : MonoBehaviour
{
    public GameObject ScrowllView;
    public GameObject ScrowllViewFull;
    public GameObject TopBanner;

    public GameObject LoadingPanel;
    public GameObject LoadAniPanel;

    private string SmallGameScene;

    public GameObject NoEnergyPanel;
    public UILabel Content;

    public GameObject Video;
    public GameObject CostCoin;
    void Start()
    {
        if (MobileAdsManager.main) MobileAdsManager.main.ShowBannerAds(TextAnchor.LowerCenter);
        // Time.timeScale persists across scene loads, so it is reset here to run this scene at
        // normal speed.
        Time.timeScale = 1.0f;
    }
    public void ExitGames()
    {
        LoadAniPanel.SetActive(true);
        if (MobileAdsManager.main != null)
        {
            // With an ads manager present, the scene name is passed to its interstitial call
            // instead of being loaded here.
            MobileAdsManager.main.ShowInterstitialAds("GameScene");
        }
        else
        {
            SceneManager.LoadSceneAsync("GameScene");

        }
       
    }
    public void SelectGames(string sceneName)
    {
        SmallGameScene = sceneName;
        // Sleep acts as energy: a value of 30 or lower blocks entry, and 31 or higher is allowed.
        if (PlayerPrefsKey.GetStateSleepData() <= 30)
        {
            ShowNoEnergy();
            return;
        }
        LoadingPanel.SetActive(true);
        SceneManager.LoadSceneAsync(sceneName);
    }
    public void OpenGameLink(string indexSet)
    {

    }
    public void OpenGameLinkInstall(string indexSet)
    {

    }
    public void ShowNoEnergy()
    {
        NoEnergyPanel.SetActive(true);
        Content.text = PlayerPrefsKey.GetGamePetNameData() + " is too tired to play.";
        // The coin option is offered only when no rewarded video is ready.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            CostCoin.SetActive(true);
            Video.SetActive(false);


        }
        else
        {
            CostCoin.SetActive(false);
            Video.SetActive(true);
        }
    }
    public void CloseEnergy()
    {
        NoEnergyPanel.SetActive(false);
    }
    public void WatchTv()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };

            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void BuyEnergy()
    {
        // Does nothing when fewer than 100 coins are held. For example, sleep 70 becomes 120 and
        // is clamped to 100.
        if (PlayerPrefsKey.GetGameCoins() >= 100)
        {
            PlayerPrefsKey.AddGameCoins(-100);
            CloseEnergy();
            float Sleep = PlayerPrefsKey.GetStateSleepData();
            Sleep += 50;
            if (Sleep > 100) Sleep = 100;
            PlayerPrefsKey.SetStateSleepData(Sleep);
            SelectGames(SmallGameScene);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGames();
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        // Only a finished video grants the energy. A skipped or failed video leaves the panel
        // open.
        switch (result)
        {
            case ShowResult.Finished:
                CloseEnergy();
                float Sleep = PlayerPrefsKey.GetStateSleepData();
                Sleep += 50;
                if (Sleep > 100) Sleep = 100;
                PlayerPrefsKey.SetStateSleepData(Sleep);
                SelectGames(SmallGameScene);
                break;
        }
    }

    void OnDestroy()
    {
        // Removes the banner that Start showed.
        if (MobileAdsManager.main)
            MobileAdsManager.main.HideBannerAds();
    }
}
