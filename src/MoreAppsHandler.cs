using UnityEngine;

/// <summary>
/// The HUD's more-apps button. UIHUD and UIUpgrade show it in the indoor rooms and hide it outdoors,
/// in the dress room and while a full-screen panel is open.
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
