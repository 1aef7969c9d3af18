/*
 * Keeps the pet game's progress in PlayerPrefs under fixed string keys, and each getter supplies
 * the default a fresh install sees: 0 coins and foods, 100 for every stat, level 1 and first-run
 * flags set. The five stats all go through one clamp-and-notify path, so every stored stat lies in
 * 0..100 and PlayerStateChange subscribers hear of each write at once. Auto-properties such as
 * PlayerIsSleep, IsUpGrade, BeforeRoom and the ad counters live only in static memory and reset
 * when the app restarts. Elapsed time is measured from a start moment that is fixed when the class
 * is first used.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The pet game's saved state (coins, foods, the five stats, level and exp, name, dress, sleep,
/// room, first-run flags, exit time) and the flags shared between rooms. Stat setters raise
/// PlayerStateChange with the code PlayerAniController.ChangePlayerState reads: 0 happy,
/// 1 intelligence, 2 hunger, 3 sleep, 4 clean (any other code reloads all).
/// </summary>
public static class PlayerPrefsKey
{
    /// <summary>
    /// This is raised after the value is written, so a handler that reads the getter sees the
    /// clamped new value.
    /// </summary>
    public static event Action<int> PlayerStateChange;

    #region 金币和食物
    public static int GetGameCoins()
    {
        return PlayerPrefs.GetInt("GameCoins", 0);
    }

    public static void AddGameCoins(int num)
    {
        // This is a read-modify-write with no floor, so a negative num can push the balance below
        // zero unless the caller checks it first, as SelectItem does.
        PlayerPrefs.SetInt("GameCoins", GetGameCoins() + num);
    }

    public static int GetCurrentFoodNum(string food)
    {
        // Each food has its own key, "Food" followed by the food's name, so a food never bought
        // reads 0.
        return PlayerPrefs.GetInt("Food" + food, 0);
    }

    public static void AddCurrentFood(string food, int num, float value)
    {
        // The stock never drops below zero: eating from a stock of 0 stores max(0, 0 - 1) = 0. The
        // value argument is not used here.
        PlayerPrefs.SetInt("Food" + food, Mathf.Max(0, GetCurrentFoodNum(food) + num));
    }
    #endregion

    #region 玩家状态 (0..100)
    static float GetState(string key)
    {
        // A stat that was never written reads 100, so a new pet starts with every need full.
        return PlayerPrefs.GetFloat(key, 100f);
    }

    static void SetState(string key, float value, int code)
    {
        // Clamping keeps stats in range: setting 130 stores 100, and setting -5 stores 0. The
        // event fires even when the stored value is unchanged.
        PlayerPrefs.SetFloat(key, Mathf.Clamp(value, 0f, 100f));
        if (PlayerStateChange != null)
        {
            PlayerStateChange(code);
        }
    }

    public static float GetStateHappyData() { return GetState("StateHappy"); }
    public static void SetStateHappyData(float value) { SetState("StateHappy", value, 0); }
    public static float GetStateIntelligenceData() { return GetState("StateIntelligence"); }
    public static void SetStateIntelligenceData(float value) { SetState("StateIntelligence", value, 1); }
    public static float GetStateHungerData() { return GetState("StateHunger"); }
    public static void SetStateHungerData(float value) { SetState("StateHunger", value, 2); }
    public static float GetStateSleepData() { return GetState("StateSleep"); }
    public static void SetStateSleepData(float value) { SetState("StateSleep", value, 3); }
    public static float GetStateCleanData() { return GetState("StateClean"); }
    public static void SetStateCleanData(float value) { SetState("StateClean", value, 4); }

    public static bool GetStatePLayerIsSleepData()
    {
        return PlayerPrefs.GetInt("PlayerIsSleep", 0) == 1;
    }

    public static void SetStatePLayerIsSleepData(bool value)
    {
        PlayerPrefs.SetInt("PlayerIsSleep", value ? 1 : 0);
    }

    /// <summary>
    /// This is memory-only and separate from the saved PlayerIsSleep key above; writing one does
    /// not change the other.
    /// </summary>
    public static bool PlayerIsSleep { get; set; }
    #endregion

    #region 等级,经验,名字,服装,类型
    public static int GetGameCurrentLevelData()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 1);
    }

    public static void SetGameCurrentLevelData(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
    }

    public static float GetGameCurrentExpData()
    {
        return PlayerPrefs.GetFloat("CurrentExp", 0f);
    }

    public static void SetGameCurrentExpData(float exp)
    {
        PlayerPrefs.SetFloat("CurrentExp", exp);
    }

    public static bool IsUpGrade { get; set; }

    public static string GetGamePetNameData()
    {
        return PlayerPrefs.GetString("PetName", "");
    }

    public static void SetGamePetNameData(string petName)
    {
        PlayerPrefs.SetString("PetName", petName);
    }

    public static int GetPlayerCurrentDress()
    {
        return PlayerPrefs.GetInt("PlayerCurrentDress", 0);
    }

    public static void SetPlayerCurrentDress(int dress)
    {
        PlayerPrefs.SetInt("PlayerCurrentDress", dress);
    }

    /// <summary>The breed of the pet in the scene (the game's pet is the bird).</summary>
    public static PlayerAniController.PlayerType GetPlayerType()
    {
        PlayerAniController player = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        // The scene is searched on every call. With no pet present, Bird is returned.
        return player != null ? player.CurrentPlayerType : PlayerAniController.PlayerType.Bird;
    }

    public static string GetPlayerkeyWords(PlayerAniController.PlayerType type)
    {
        // This is the enum member's name, so Bird gives "Bird".
        return type.ToString();
    }
    #endregion

    #region 房间
    /// <summary>
    /// Only the current room is saved; BeforeRoom and HaveMoveBall reset at restart.
    /// </summary>
    public static int CurrentRoomNumber
    {
        get { return PlayerPrefs.GetInt("CurrentRoom", 0); }
        set { PlayerPrefs.SetInt("CurrentRoom", value); }
    }

    public static PlayerStateManager.Room BeforeRoom { get; set; }
    public static bool HaveMoveBall { get; set; }
    #endregion

    #region 时间
    // The device clock as the game sees it: it moves on with the frames (real time in a player).
    static readonly DateTime started = DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);
    static DateTime Now
    {
        // Adding the seconds since startup to the fixed start gives the current clock, so a change
        // to the device clock during the session is not seen.
        get { return started.AddSeconds(Time.realtimeSinceStartup); }
    }

    public static void SaveExitTime()
    {
        // Ticks are stored as a string because PlayerPrefs has no long type, and the string
        // round-trips exactly.
        PlayerPrefs.SetString("ExitTime", Now.Ticks.ToString());
    }

    /// <summary>Whole minutes since the last SaveExitTime (0 before the first).</summary>
    public static int getSurplusTimeCount()
    {
        long ticks;
        // A missing or unparsable saved time gives 0 minutes.
        if (!long.TryParse(PlayerPrefs.GetString("ExitTime", ""), out ticks))
        {
            return 0;
        }
        // The cast truncates: 90 seconds gives 1. A saved time later than now gives a negative
        // count, which Max turns into 0.
        return Mathf.Max(0, (int)(Now - new DateTime(ticks)).TotalMinutes);
    }
    #endregion

    #region 首次和广告
    public static bool IsFirstInstall
    {
        // The default of 1 makes this true until false is written.
        get { return PlayerPrefs.GetInt("IsFirstInstall", 1) == 1; }
        set { PlayerPrefs.SetInt("IsFirstInstall", value ? 1 : 0); }
    }

    public static bool IsFirstGameAds
    {
        get { return PlayerPrefs.GetInt("IsFirstGameAds", 1) == 1; }
        set { PlayerPrefs.SetInt("IsFirstGameAds", value ? 1 : 0); }
    }

    public static bool IsFirstMore
    {
        // With no setter here, this reads true unless the key is stored by other code.
        get { return PlayerPrefs.GetInt("IsFirstMore", 1) == 1; }
    }

    public static bool IsShowNativeMore { get; set; }

    public static int changeRoomNumber { get; set; }
    public static int changeRoomShowAdsNumber { get; set; }
    public static float PreviousTime { get; set; }

    /// <summary>A room change may show an ad every third change.</summary>
    public static bool CanShowAds
    {
        // This is true from the third counted change on, and stays true until the counter is
        // lowered.
        get { return changeRoomNumber >= 3; }
    }
    #endregion

    #region 界面
    public static bool IsMouseOverUI
    {
        // This checks the NGUI layer; the next property asks the uGUI EventSystem.
        get { return UICamera.Raycast(Input.mousePosition); }
    }

    public static bool IsMouseOverUGUI
    {
        // A scene may have no EventSystem, which reads as not over UI.
        get { return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(); }
    }
    #endregion
}
