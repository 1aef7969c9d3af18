/*
 * Builds the level-up panel for a given level. For each room it gathers the furniture that unlocks
 * at that level, fills the row widgets in unlocked, resizes the BGDown backdrop to match the row
 * count, and shows the coin reward and lock state. Opening the panel for the current level also
 * plays a sound, holds the pet's repeat state machine still for three seconds and adds the reward
 * to the saved coins. Showing the panel hides the banner and the more-apps button, and hiding it
 * restores them. Awake sets the static instance and finds the PlayerStateManager used for levels
 * and rewards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIUpgrade : MonoBehaviour 
{
	public static UIUpgrade instance;

	PlayerStateManager playerstatemanager;

	public GameObject _game_obj;
	/// <summary>
	/// Four parallel lists, one entry per room that has furniture at the requested level; each
	/// ShowPanelInfo call rebuilds them.
	/// </summary>
	List<string> furinturetypename = new List<string>();
	List<string> furinturescenename = new List<string>();
	List<string> furinturename = new List<string>();
	List<int>    furtnturenum = new List<int> ();

	public ReactionCollection[] _replaceFurniturereaction_bedroom;//家具种类

	public ReactionCollection[] _replaceFurniturereaction_livingroom;//家具种类

	public ReactionCollection[] _replaceFurniturereaction_kitchenroom;//家具种类

	public ReactionCollection[] _replaceFurniturereaction_dressroom;//家具种类

	public GameObject[] unlocked;

	public GameObject BGDown;
	//alarm
	public AudioSource _audiosource;
	public AudioClip _audioclip;

	public UILabel _currentLevel;
	public UILabel _currentLevelReward;
	public UILabel _currentlock;

	void Awake()
	{
		instance = this;
		playerstatemanager = FindObjectOfType<PlayerStateManager> ();
	}


	public static void Show(bool is_current_level,int _level = 0)
	{
		instance._Show (is_current_level,_level);
	}
	public void _Show(bool is_current_level,int _level = 0)
	{
		if (MobileAdsManager.main) {
			MobileAdsManager.main.HideBannerAds ();
		}

		if (MoreAppsHandler.Instance != null) {
			MoreAppsHandler.Instance.HideButton ();
		}

		if (_game_obj != null) {
			_game_obj.SetActive (true);
		}

		if (is_current_level) {
			// The pet is set to Stop now and back to Idle after three seconds. The coroutine runs
			// on the state machine's component, so its lifetime follows that object rather than
			// this panel.
			RepeatStateMachine _repeatstatemachine = FindObjectOfType<RepeatStateMachine> ();
			if (_repeatstatemachine) {
				_repeatstatemachine.currentState = RepeatStateMachine.AnimalsStates.Stop;
				_repeatstatemachine.StartCoroutine (DelaySetState (_repeatstatemachine));
			}

			_audiosource.PlayOneShot (_audioclip);

			ShowPanelInfo (playerstatemanager.CurrentLevel, true);
		} else {
			ShowPanelInfo (_level, false);
		}
	}

	IEnumerator DelaySetState (RepeatStateMachine repeat)
	{
		yield return new WaitForSeconds (3);

		repeat.currentState = RepeatStateMachine.AnimalsStates.Idle;
	}

	public static void Hide()
	{
		instance._Hide ();
	}
	public void _Hide()
	{
		if (MobileAdsManager.main) {
			MobileAdsManager.main.ShowBannerAds (TextAnchor.UpperCenter);
		}

		base.gameObject.SetActive (false);
	
		// The more-apps button comes back only when the current room number is neither 0 nor 4.
		if (MoreAppsHandler.Instance != null && PlayerPrefsKey.CurrentRoomNumber != 0 && PlayerPrefsKey.CurrentRoomNumber !=4) {
			MoreAppsHandler.Instance.ShowButton ();
		}
	}
		
	void ShowPanelInfo(int _level,bool _is_add_coin)
	{
		// The lists are cleared first because they still hold the entries from the previous call.
		furinturetypename.Clear ();
		furinturescenename.Clear ();
		furinturename.Clear ();
		furtnturenum.Clear ();
		//判断家具种类是否存在并解锁了
		GetFurinTureList (_replaceFurniturereaction_bedroom,_level);
		GetFurinTureList (_replaceFurniturereaction_livingroom,_level);
		GetFurinTureList (_replaceFurniturereaction_kitchenroom,_level);
		GetFurinTureList (_replaceFurniturereaction_dressroom,_level);
		int rowCount = furinturetypename.Count;

		// Slots beyond rowCount are hidden. The backdrop handling below runs once per slot and
		// gives the same result each time.
		for (int j = 0; j < unlocked.Length; j++) {
			if (j < rowCount) {
				unlocked [j].SetActive (true);
				unlocked [j].transform.Find ("SpriteIcon").GetComponent<UISprite> ().spriteName = furinturetypename [j];
				unlocked [j].transform.Find ("ButtonScene").GetComponent<UISprite> ().spriteName = furinturescenename [j];
				unlocked [j].transform.Find ("Label").GetComponent<UILabel> ().text = furinturename [j];

			} else {
				unlocked [j].SetActive (false);
			}

			//根据数量确定背景底部图片的显示状态
			if (rowCount == 0) {
				if (BGDown.activeSelf) {
					BGDown.SetActive (false);
				}
			} else {
				if (!BGDown.activeSelf) {
					BGDown.SetActive (true);
				}
			}
			//根据数量确定背景底部图片的长度
			if (rowCount == 1) {
				BGDown.GetComponent<UI2DSprite> ().height = 300;
				BGDown.transform.localPosition = new Vector3 (0f, 87f, 0f);
			} else if (rowCount == 2) {
				BGDown.GetComponent<UI2DSprite> ().height = 370;
				BGDown.transform.localPosition = new Vector3 (0f, 87f, 0f);
			} else if (rowCount == 3) {
				BGDown.GetComponent<UI2DSprite> ().height = 465;
				BGDown.transform.localPosition = new Vector3 (0f, 87f, 0f);
			} else if (rowCount == 4) {
				BGDown.GetComponent<UI2DSprite> ().height = 540;
				BGDown.transform.localPosition = new Vector3 (0f, 160f, 0f);
			} 
		}

		// For the current level, the reward at _level - 1 is paid and displayed. In view mode,
		// GetLevelReward(_level) is displayed but not paid. For example, reaching level 5 pays
		// reward index 4, while viewing level 5 from the level list displays index 5.
		if (_is_add_coin) {
			PlayerPrefsKey.AddGameCoins (playerstatemanager.GetLevelReward (_level - 1));
			_currentLevelReward.text ="+" +playerstatemanager.GetLevelReward(_level - 1);
		} else {
			_currentLevelReward.text ="+" +playerstatemanager.GetLevelReward(_level);
		}

		// Levels up to the saved current level read "UnLocked"; higher levels read "Locked".
		if (_level <= PlayerPrefsKey.GetGameCurrentLevelData ()) {
			_currentlock.text = "UnLocked";
		} else {
			_currentlock.text = "Locked";
		}
		_currentLevel.text = string.Empty + _level;
	}


	void GetFurinTureList(ReactionCollection[] _reaction_list,int _level)
	{
		string typeName = string.Empty;
		string sceneName = string.Empty;
		string furnitureName = string.Empty;

		int num = 0;

		for (int i = 0; i < _reaction_list.Length; i++) {
			ReactionCollection reaction = _reaction_list [i];

			if (reaction == null) {
				continue;
			}

			// Null collections are skipped. Only the first reaction of each collection is read and
			// cast to ReplacFurnitureReaction.
			ReplacFurnitureReaction _replacFurnitureReaction = reaction.reactions[0] as ReplacFurnitureReaction;
			for (int j = 0; j < _replacFurnitureReaction.furnituredatas.Length; j++) {
				// If two items in a room unlock at level 5, the row takes the type, scene and name
				// of the first match, and num becomes 2.
				if (_replacFurnitureReaction.furnituredatas [j].furniture_unlocklevel == _level) {
					if (typeName == string.Empty) {
						typeName = _replacFurnitureReaction.GetFurntureTypeName ();
					}
					if (sceneName == string.Empty) {
						sceneName = _replacFurnitureReaction.GetFurntureSceneName ();
					}
					if (furnitureName == string.Empty) {
						furnitureName = _replacFurnitureReaction.furnituredatas [j].furniture_name;
					}

					num++;
				}

				// SpecificInit is called on every furniture entry that is checked, whether or not
				// it matches the level.
				_replacFurnitureReaction.furnituredatas [j].SpecificInit();//特殊处理
			}
		}

		if (num != 0) {
			furinturetypename.Add (typeName);
			furinturescenename.Add (sceneName);
			furinturename.Add (furnitureName);
			furtnturenum.Add (num);
		}

	}

	public void ButtonClose()
	{
		Hide();
	}
}
