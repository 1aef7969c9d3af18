using UnityEngine;

/// <summary>
/// The bubble game's session state, shared by the board, the boards that move and the menus.
/// </summary>
public static class CommonDataBubble
{
    public static class GAME_TYPE
    {
        //缓慢压迫: the line presses down slowly
        public const int 缓慢压迫 = 6;
        //限时挑战: against the clock
        public const int 限时挑战 = 1;
    }

    //关卡
    public static int level_number = 1;
    public static int current_game_type;
    public static int current_game_addType;
    public static int current_target_quliity;
    public static int current_bull_number;
    public static int current_game_time;

    //分数和星星
    public static int Combo_number;
    public static int Combo_RewardBull;
    public static float current_Fraction;
    public static float max_Fraction;
    public static int current_game_star;
    public static int current_level_add_coin;

    //道具
    public static int current_coin_number;
    public static int current_heart_num;
    public static int current_clourbull_num;
    public static int current_cleanbull_num;

    //设置
    public static int game_music = PlayerPrefs.GetInt("Paopao_music", 1);
    public static int game_sound = PlayerPrefs.GetInt("Paopao_Sound", 1);

    //状态
    public static bool game_is_pause;
    public static bool game_is_end;
    public static bool game_win_or_lose;
    public static bool dogcan_move;
    public static bool isAdsShowed;
    public static bool isNext;
    public static bool menulayer_iscanplay;
    public static bool moveModeAlive;
    public static bool time_model_show;
    public static bool top_target_show;
    public static bool UI_panel_show;
    public static bool UI_win_isvisble;
}
