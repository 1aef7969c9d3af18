/// <summary>
/// State shared by the mini-games. Game_Start_Time is the Time.time stamp a mini-game stores when
/// the player leaves it.
/// </summary>
public static class LittleGameData
{
    public static float Game_Start_Time = 0f;
}
