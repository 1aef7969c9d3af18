using UnityEngine;

/// <summary>
/// Base of the music game's IMGUI menus. ShowMenu makes the menu visible and lets the menu react
/// through OnShowMenu; HideMenu hides it again. The subclass draws itself in OnGUI while visible.
/// </summary>
public abstract class BaseMenu : MonoBehaviour
{
	public GUISkin CustomSkin;
	public GUIStyle TextStyle;
	protected bool isVisible;

	public void ShowMenu()
	{
		isVisible = true;
		OnShowMenu();
	}

	public void HideMenu()
	{
		isVisible = false;
	}

	protected virtual void OnShowMenu()
	{
	}
}
