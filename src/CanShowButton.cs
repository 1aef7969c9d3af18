/*
 * Gates a ball-reset button behind a one-time rewarded video, remembered in the "HaveBuyBall"
 * preference. On enable, the button shows once the flag is set or while an ad is ready. Clicking
 * opens the unlock panel or resets the ball through UIOutDoor. A finished ad sets the flag and
 * resets the ball, and its highlight is hidden three seconds later.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class CanShowButton : MonoBehaviour
{
    public GameObject Button;
    public GameObject ButtonPoint;
    public GameObject UpgradeLight;
    public GameObject UnLockPanel;

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("HaveBuyBall", 0) == 0)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ButtonPoint.SetActive(true);
                Button.SetActive(true);
            }
            else
            {
                Button.SetActive(false);
            }
        }
        else
        {
            ButtonPoint.SetActive(false);
            Button.SetActive(true);
        }

        // Each enable starts with the highlight off.
        if (UpgradeLight.activeSelf)
        {
            UpgradeLight.SetActive(false);
        }
    }

    public void ClickButton()
    {
        if (PlayerPrefs.GetInt("HaveBuyBall", 0) == 0)
        {
            if (!UnLockPanel.activeSelf)
            {
                UnLockPanel.SetActive(true);
            }
        }
        else
        {
            UIOutDoor.instance.ResetBall();
        }
    }

    public void WatchVideoAds()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = result => {
                // Skipped or failed videos leave the flag at 0, so the panel keeps appearing.
                if (result == ShowResult.Finished)
                {
                    PlayerPrefs.SetInt("HaveBuyBall", 1);
                    // The flag is saved before this check, so the unlock persists even without
                    // UIOutDoor.
                    if (UIOutDoor.instance != null)
                    {
                        UIOutDoor.instance.ResetBall();
                        ButtonPoint.SetActive(false);
                        UpgradeLight.SetActive(true);
                        UnLockPanel.SetActive(false);
                        // Invoked by name, so renaming HideLight breaks this.
                        Invoke("HideLight", 3);
                    }
                }
            } };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void Cancel()
    {
        UnLockPanel.SetActive(false);
    }

    private void HideLight()
    {
        UpgradeLight.SetActive(false);
    }
}
