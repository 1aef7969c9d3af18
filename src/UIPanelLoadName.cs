/*
 * Lets the player name the pet. The entered text is saved through
 * PlayerPrefsKey.SetGamePetNameData and the panel closes; the level panel's name label is then
 * refreshed from the saved value. Start opens the panel by itself once and uses the
 * "TheNameIsLoad" PlayerPrefs flag to remember that it has done so.
 */
using UnityEngine;

public class UIPanelLoadName : MonoBehaviour
{
	public GameObject _game_obj;
	public static bool is_on;
	public UILabel input_text;

	void Awake() 
	{
		instance = this;
	}

	void Start(){
		// The flag is set before the panel is shown, so it appears automatically only on the first
		// run, even if the player closes it without entering a name.
		if (PlayerPrefs.GetInt ("TheNameIsLoad", 0) != 1) {
			PlayerPrefs.SetInt ("TheNameIsLoad", 1);
			Show ();
		}
	}

	public static UIPanelLoadName instance = null;
	public static void Show()
	{
		instance._Show ();
	}
	public void _Show()
	{
		if(_game_obj!=null)
		{
			input_text.text = PlayerPrefsKey.GetGamePetNameData();
			_game_obj.SetActive(true);
			is_on=true;
		}
	}
	public static void Hide()
	{
		instance._Hide ();
	}
	public void _Hide()
	{
		base.gameObject.SetActive(false);
		is_on=false;
		if (UIPanelLevel.instance) {
			UIPanelLevel.instance.SureName ();
		}
	}
	public void SureName()
	{
		PlayerPrefsKey.SetGamePetNameData (input_text.text);

		Hide ();
	}
	public void InputTextEnd()
	{
		PlayerPrefsKey.SetGamePetNameData (input_text.text);
		Hide ();
	}
}
