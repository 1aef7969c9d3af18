using UnityEngine;

/// <summary>
/// The decoration (furniture and dress) panel: shown from the HUD, which it hides; back returns
/// to the HUD and the pet's idle state, and from the dress room to the room it was opened from.
/// </summary>
public class UIFurnitureInfo : MonoBehaviour
{
    public static UIFurnitureInfo instance;
    public GameObject _game_obj;

    void Awake()
    {
        instance = this;
    }

    static public void Show()
    {
        instance._Show();
    }

    public void _Show()
    {
        _game_obj.SetActive(true);
    }

    public void _Hide()
    {
        _game_obj.SetActive(false);
    }

    public void Buttonback()
    {
        _Hide();
        // From the dress room, back returns to the room the dress room was opened from.
        if (PlayerStateManager.instance && PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.DressRoom)
        {
            if (UIDressUp.instance)
            {
                UIDressUp.instance.HideCommon();
            }
            switch (PlayerPrefsKey.BeforeRoom)
            {
                case PlayerStateManager.Room.LivingRoom: UIHUD.instance.OpenLivingRoomScene(); break;
                case PlayerStateManager.Room.Kitchenroom: UIHUD.instance.OpenKitchenScene(); break;
                case PlayerStateManager.Room.BedRoom: UIHUD.instance.OpenBedRoomScene(); break;
                case PlayerStateManager.Room.BathRoom: UIHUD.instance.OpenBathScene(); break;
                default: UIHUD.instance.OpenOutDoorScene(); break;
            }
        }
        UIHUD.Show();
        RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
        if (_AniMachine)
        {
            _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }
    }
}
