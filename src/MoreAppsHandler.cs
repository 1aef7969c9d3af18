using UnityEngine;

/// <summary>
/// The HUD's more-apps button, shown in the indoor rooms and hidden with the HUD.
/// </summary>
public class MoreAppsHandler : MonoBehaviour
{
    public static MoreAppsHandler Instance;
    public GameObject button;

    void Awake()
    {
        Instance = this;
    }

    public void ShowButton()
    {
        button.SetActive(true);
    }

    public void HideButton()
    {
        button.SetActive(false);
    }
}
