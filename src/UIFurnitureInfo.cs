using UnityEngine;

/// <summary>
/// Decoration and dress panel. UIHUD opens it from the decoration button and when the dress room
/// opens; the back button closes it, brings the HUD back and, from the dress room, returns to the
/// room it was opened from (PlayerPrefsKey.BeforeRoom).
/// </summary>
public class UIFurnitureInfo : MonoBehaviour
{
	public static UIFurnitureInfo instance;

	public GameObject _game_obj;

	void Awake()
	{
		instance = this;
	}

	public static void Show()
	{
		instance._Show();
	}

	public void _Show()
	{
		if (_game_obj != null)
		{
			_game_obj.SetActive(true);
		}
	}

	public static void Hide()
	{
		instance._Hide();
	}

	public void _Hide()
	{
		if (_game_obj != null)
		{
			_game_obj.SetActive(false);
		}
	}

	public void Buttonback()
	{
		_Hide();
		if (PlayerStateManager.instance && PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.DressRoom)
		{
			if (UIDressUp.instance)
			{
				UIDressUp.instance.HideCommon();
			}
			switch (PlayerPrefsKey.BeforeRoom)
			{
				case PlayerStateManager.Room.LivingRoom:
					UIHUD.instance.OpenLivingRoomScene();
					break;
				case PlayerStateManager.Room.Kitchenroom:
					UIHUD.instance.OpenKitchenScene();
					break;
				case PlayerStateManager.Room.BedRoom:
					UIHUD.instance.OpenBedRoomScene();
					break;
				case PlayerStateManager.Room.BathRoom:
					UIHUD.instance.OpenBathScene();
					break;
				default:
					UIHUD.instance.OpenOutDoorScene();
					break;
			}
		}
		UIHUD.Show();

		// The decoration button stopped the pet; it goes back to Idle.
		RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
		if (_AniMachine)
		{
			_AniMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;
		}
	}
}
