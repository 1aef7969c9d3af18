/*
 * 0.3 s after start, shows time_gameobj when the game type equals G.gameTypeOne, or other_gamobj
 * for any type except G.gameTypeSix, which gets neither.
 */
using UnityEngine;
using MadLevelManager;

public class ModelShow : MonoBehaviour
{

	public GameObject time_gameobj;
	public GameObject other_gamobj;
    // Use this for initialization
    void Start()
    {
        Invoke("changeModel", 0.3f);
    }

    void changeModel()
    {
        if (CommonDataBubble.current_game_type == G.gameTypeOne)
        {
            time_gameobj.SetActive(true);
        }
        else
        if (CommonDataBubble.current_game_type != G.gameTypeSix)
        {
            other_gamobj.SetActive(true);
        }
    }
}
