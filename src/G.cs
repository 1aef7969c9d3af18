/// <summary>
/// The bubble game's constants and tunables: grid sizes, bubble radius, shooting, layers, score
/// tables, effect indices (into BubbleManager.ParticleExamples), game types and prices.
/// </summary>
public static class G
{
    //网格
    public static int rows = 20;
    /// <summary>
    /// Even rows hold cols cells and odd rows one fewer. With 11, a pair of rows holds 21 squares,
    /// which is the stride Misc.NearestSquare divides by, and Misc.PositionToIndex clamps odd-row
    /// columns to 0..9.
    /// </summary>
    public static int cols = 11;
    /// <summary>
    /// The sub-board's size, which LevelsMove allocates and fills; rows or columns past these in a
    /// file are dropped.
    /// </summary>
    public static int moverows { get; set; }
    public static int movecols { get; set; }
    /// <summary>
    /// Levels sets this to the zero-based index of the last row holding a bubble, and to 0 when no
    /// row holds one.
    /// </summary>
    public static int rowsInData { get; set; }
    /// <summary>
    /// Unlike rowsInData, this is a count: LevelsMove sets it to that last row plus one, so a
    /// sub-board filled down to row 3 gives 4.
    /// </summary>
    public static int rowsMoveData { get; set; }
    /// <summary>
    /// Columns sit 2r = 40 apart and rows sqrt(3)r ≈ 34.64 apart, so cell (1, 2) has x = left + 20
    /// + 80 + 20 = left + 120.
    /// </summary>
    public static float radius = 20f;

    //发射
    public static float bubbleSpeed = 15f;
    public static float shootingMinAngle = 15f;
    public static float shootingMaxAngle = 165f;

    //层
    public static int DefaultLayer = 0;
    public static int ShooterLayer = 8;
    public static int MoveRotateLayer = 9;
    public static int SchemeParkLayer = 10;

    //关卡和道具
    public static int GameMaxLevel = 9;
    public static int every_heart_time = 30;
    public static int price_props = 100;
    public static int price_bubbles = 100;

    //分数 (indexed by CommonDataBubble.Combo_number, 0 to 5)
    public static float each_bull_fraction = 200f;
    public static float bull_fraction = 50f;
    public static float[] destroy_fraction = { 60f, 70f, 80f, 90f, 100f, 120f };
    public static float[] drops_fraction = { 100f, 110f, 120f, 130f, 140f, 150f };
    public static float[] additional_reward = { 0f, 50f, 100f, 150f, 200f, 300f };

    //游戏类型
    public const int gameTypeOne = 1;
    public const int gameTypeTwo = 2;
    public const int gameTypeThree = 3;
    public const int gameTypeFour = 4;
    public const int gameTypeFive = 5;
    public const int gameTypeFiveLeft = 51;
    public const int gameTypeFiveRight = 52;
    public const int gameTypeSix = 6;
    public const int gameTypeSeven = 7;

    //特效
    public static int effect_Cover = 0;
    public static int effect_Lightning = 1;
    public static int effect_addBull = 2;
    public static int effect_ball_30 = 3;
    public static int effect_ball_98 = 4;
    public static int effect_binboom = 5;
    /// <summary>
    /// The pop that Bubble.RemoveForDespawn creates when called with effect, as each bubble of the
    /// win volley is.
    /// </summary>
    public static int effect_boom2 = 6;
    public static int effect_boom3 = 7;
    public static int effect_changeColorBull = 8;
    public static int effect_firework_blue = 9;
    public static int effect_firework_green = 10;
    public static int effect_firework_orange = 11;
    public static int effect_firework_red = 12;
    public static int effect_jianshaobushuboom = 13;
    public static int effect_small_firework1 = 14;
    public static int effect_small_firework2 = 15;
    public static int effect_small_firework3 = 16;
    public static int effect_small_firework4 = 17;
    public static int effect_xueboom = 18;
    public static int effect_zengjiabushuboom = 19;
    public static int getCleanboom = 20;
    public static int getColorboom = 21;
    public static int getlineboom = 22;
    public static int getsmallboom = 23;
}
