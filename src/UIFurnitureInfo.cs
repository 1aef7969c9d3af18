using UnityEngine;

/// <summary>
/// The decoration (furniture and dress) panel: shown from the HUD, which it hides; back returns
/// to the HUD and the pet's idle state.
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
        UIHUD.Show();
        RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
        if (_AniMachine)
        {
            _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }
    }
}
