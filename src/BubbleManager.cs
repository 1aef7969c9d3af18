/*
 * Runs a bubble-shooter level in Unity. Start sizes the grid state, gets the ball pool and UI
 * panels, builds the effect table and the aim-line sprites, then loads the level. FixedUpdate
 * moves the fired _shooter bubble each physics step until IsFinalParkingIndex reports a final
 * point, then either parks it on the grid or snaps it into a square of a moving or created mesh.
 * In the 缓慢压迫 mode it also lowers the whole bubble field. Update runs the win/lose check every
 * tenth of a second and then touch input. State is shared through static CommonDataBubble fields
 * and the _fired/_shooter pair.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using PathologicalGames;

public partial class BubbleManager : MonoBehaviour
{
    public UILabel levelScore;
    public UILabel WinLabelscore;
    public UILabel RewardLabelNum;
    public starManager starFlySet;
    public GameObject ShootPort;
    public GameObject lightningControll;

    /// <summary>
    /// Selects which MoveControlList entry receives a landed shooter when
    /// CommonDataBubble.current_game_addType is 1.
    /// </summary>
    [HideInInspector]
    public int indexMoveList;

    public GameObject energyField;

    /// <summary>
    /// Cleared together with the shooter's isEnergyCollision when a landed shooter is thrown away
    /// because its cell is already taken.
    /// </summary>
    [HideInInspector]
    public bool _shooterEnergy;

    [HideInInspector]
    public bool haveEnergy;
    public PolygonCollider2D pen1;
    public PolygonCollider2D pen2;
    public PolygonCollider2D pen3;
    public PolygonCollider2D pen4;
    public PolygonCollider2D pen5;
    public BoxCollider2D trigPen1;
    public BoxCollider2D trigPen2;
    public BoxCollider2D trigPen3;
    public BoxCollider2D trigPen4;
    public BoxCollider2D trigPen5;
    public GameObject monster_54;

    public UILabel popNumPrefab;
    public GameObject PrefectPopPrefab;

    Bubble collider_ball;
    Index park_index;

    public GameObject ball_parent;
    public GameObject thePrefab;
    GameObject Meshes;
    GameObject _Meshes;
    /// <summary>
    /// Picks the landing branch in FixedUpdate: false parks the shooter through ParkBubble, true
    /// snaps it into a square of a mesh container.
    /// </summary>
    bool AddCollider;

    public GameObject CreateParent;
    private const int moveEditType = 80;
    int hingeNumber;
    [HideInInspector]
    public int rowOfMoveR;
    int numberTemp;
    /// <summary>
    /// Taken from CreateParent in InitPanel. FixedUpdate uses it as the landing target whenever
    /// current_game_addType is not 1.
    /// </summary>
    [HideInInspector]
    public CreateMesh createMesh;
    int colMax;
    int colMin;
    [HideInInspector]
    public const int targetPress = 4;

    public Transform underPressTrans;

    public GameObject pressLine;
    public GameObject TopParent;
    Vector3 pressVec;

    public GameObject blueLine;

    public GameObject redLine;

    bool pressColor;

    float pressTime;

    /// <summary>
    /// Gains 0.02 on each FixedUpdate call while pressure is active and resets to zero each time
    /// the field is lowered.
    /// </summary>
    float pressTimeSet;

    float pressAudio;
    public GameObject SavaAnimation_dogbone;
    public GameObject SavaAnimation_dogbone2;

    public Transform SavaAnimationEndPos;

    Bubble reward_ball;

    Vector3 TouchMoveSet;

    float timewinUpdate;

    /// <summary>
    /// Indexed by indexMoveList. Each entry supplies the container, the squares and the boxGrid
    /// used for mode-1 landings.
    /// </summary>
    public List<MoveRotateControl> MoveControlList = new List<MoveRotateControl>();

    /// <summary>
    /// Its normalized value becomes the new flight direction (_dx, _dy) when the shooter reports a
    /// collision.
    /// </summary>
    [HideInInspector]
    public Vector3 PositionOfCollider;

    [HideInInspector]
    public List<int> moveListEdit = new List<int>();

    /// <summary>
    /// Set to the shooter's position at each collision bounce. initData resets it to the shooter
    /// start position.
    /// </summary>
    [HideInInspector]
    public Vector3 BouncePosition;

    bool haveBounce;

    bool shouldPark;

    bool Bounce;

    [HideInInspector]
    public List<GameObject> moveList = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> squares = new List<GameObject>();

    bool haveScheme;

    [HideInInspector]
    public bool costCoin;

    [HideInInspector]
    public bool isGuide;

    [HideInInspector]
    public bool isFirstTouch = true;

    [HideInInspector]
    public bool isFingerTouch;

    Finger fingerSet = new Finger();

    [HideInInspector]
    public bool isCanTouch;

    int AddLine = 5;

    private bool isLineTouch;

    public int timeBeforeNewRoot = 3;

    /// <summary>
    /// Passed to IsFinalParkingIndex on every flight step, together with G.bubbleSpeed.
    /// </summary>
    public float collisionEpsilon = 0.82f;

    private float _shootingAngle = 90f;

    bool isCancleTouch;

    private const int EditType = 60;
    Vector3[] path_saveLine;
    float angleOfLine;
    bool isRight;
    float xPoint;
    float yPoint;
    float x1Point;
    float y1Point;
    MonsterAnimMashineController DropMonster;
    BigMonsterAnimMashineController RotateMonster;

    //粒子爆炸的
    List<GameObject> onScreenParticles = new List<GameObject>();

    //总行数
    private int show_rows = 8;

    //辅助精确线数组
    //第一组线数组
    List<GameObject> linearray = new List<GameObject>();
    /// <summary>
    /// Kept parallel to linearray by index. initLineArray adds one entry to each list per point, so
    /// entry i of all three lists describes the same sprite.
    /// </summary>
    List<SpriteRenderer> linearray_render = new List<SpriteRenderer>();
    List<Vector3> linearray_position = new List<Vector3>();
    //第二组线数组
    List<GameObject> linearray_middle = new List<GameObject>();
    List<SpriteRenderer> linearray_mRender = new List<SpriteRenderer>();
    /// <summary>
    /// One flag per middle point, each set to true when the point is created.
    /// </summary>
    List<bool> linearray_middle_bool = new List<bool>();
    //第三组线数组
    List<GameObject> linearray_end = new List<GameObject>();
    List<SpriteRenderer> linearray_eRender = new List<SpriteRenderer>();
    List<bool> linearray_end_bool = new List<bool>();

    /// <summary>
    /// Point count for each of the three aim-line groups. initLineArray therefore instantiates 20 ×
    /// 3 = 60 LineQiu copies.
    /// </summary>
    int linepoint_numner = 20;
    //顶点数字伤害
    private List<GameObject> top_nume = new List<GameObject>();

    public List<Bubble> ball_monster_list = new List<Bubble>();
    Index HitIndex = new Index(0, 0);
    public List<CreateBombControl> ball_98_list = new List<CreateBombControl>();
    /// <summary>
    /// One cached one-second wait that coroutines can yield repeatedly instead of creating a new
    /// WaitForSeconds each time.
    /// </summary>
    WaitForSeconds effectSeconds = new WaitForSeconds(1f);

    void Start()
    {
        // Resets the static level counter to 1 before anything loads, so each entry into this
        // scene starts from the first level.
        CommonDataBubble.level_number = 1;
        InitAds();
        // _visited is sized from G.rows and G.cols, so it has one flag per grid cell.
        _grid = GetComponent<BubbleGrid>();

        _visited = new bool[G.rows, G.cols];

        // initData calls setValue(0) on this component, so the lookup must happen before any level
        // reset.
        rewardChangeScri = reward_change.GetComponent<RewardProgress>();
        ballPool = PoolManager.Pools["poolBall"];

        // The order matters: InitPanel finds lineMesh before initLineArray parents points to it,
        // and the panels and effects exist before LoadNextLevel runs.
        playBgAndMusic();
        InitPanel();
        initEffect();

        LoadNextLevel();
        // Started by name, so the coroutine can also be stopped by the same string.
        StartCoroutine("CheckForDeletedParticles");
    }

    void FixedUpdate()
    {
        // Flight logic runs only while a shot is live. A null _shooter with _fired still set skips
        // movement entirely.
        if (_fired && _shooter != null)
        {

            Vector3 sp = _shooter.transform.position;
            float nx = sp.x;
            float ny = sp.y;
            // A collision reported by the bubble replaces the flight direction and records the
            // bounce point. The flag is cleared so the bounce is handled once. The bubble does not
            // move on this step.
            if (_shooter.isCollision)
            {//碰撞射击泡泡
                _dx = PositionOfCollider.normalized.x;
                _dy = PositionOfCollider.normalized.y;
                BouncePosition = _shooter.transform.position;
                _shooter.isCollision = false;
                return;
            }
            else {
                // While the bubble is being pulled in by an energy field, FixedUpdate neither
                // moves nor parks it.
                if (_shooter.isEnergyCollision) {//吸附射击泡泡
                    return;
                }
                // Computes one step of length G.bubbleSpeed and returns the next position and
                // direction. The direction is written back so wall reflections carry over into the
                // next step.
                ParkingStateInfo ps = IsFinalParkingIndex(G.bubbleSpeed, collisionEpsilon, nx, ny, _dx, _dy, true);
                _dx = ps.dx;
                _dy = ps.dy;
                nx = ps.x;
                ny = ps.y;
                // A final point with nothing attached to hit means a normal grid landing, and the
                // point is copied into SetPoint for ParkBubble.
                if (ps.final && !AddCollider)
                {//没有撞上添加新物体的情况
                    SetPoint.Set(nx, ny, 0);
                    ParkBubble(SetPoint);
                }
                else if (ps.final && AddCollider)
                {//撞上物体的情况
                    // Mode 1 lands into the MoveRotateControl chosen by indexMoveList; any other
                    // mode lands into createMesh.
                    if (CommonDataBubble.current_game_addType == 1)
                    {
                        _shooter.gameObject.transform.parent = MoveControlList[indexMoveList].BallOfContain.transform;
                        GameObject collider = MoveControlList[indexMoveList].GetSquare(_shooter.row, _shooter.col).gameObject;
                        _shooter.gameObject.transform.position = collider.transform.position;
                        MoveControlList[indexMoveList].boxGrid.Set(_shooter.row, _shooter.col, _shooter);
                    }
                    else
                    {
                        // The target square already holds a bubble. The shooter is removed with
                        // the boom0 sound, its trail goes back to the pool, the shot state is
                        // cleared and a new shooter is loaded, and FixedUpdate returns.
                        if (createMesh.boxGrid.Get(_shooter.row, _shooter.col) != null)
                        {
                            if (tuoweiEffect)
                            {
                                ballPool.Despawn(tuoweiEffect.transform, ballPool.transform);
                                tuoweiEffect = null;
                            }
                            _shooter.isEnergyCollision = false;
                            _shooterEnergy = false;
                            _shooter.BeginRemove(0.01f, boom0);
                            _shooter = null;
                            _fired = false;
                            LoadShooterBubble();
                            return;
                        }
                        // The bubble is reparented to the container, moved onto the square's
                        // position and registered in boxGrid, so later grid checks find it.
                        _shooter.gameObject.transform.parent = createMesh.BallOfContain.transform;
                        GameObject collider = createMesh.GetSquare(_shooter.row, _shooter.col).gameObject;
                        _shooter.gameObject.transform.position = collider.transform.position;
                        createMesh.boxGrid.Set(_shooter.row, _shooter.col, _shooter);
                    }
                    // The trail effect is pooled rather than destroyed, so it is despawned back
                    // into ballPool and the reference is dropped.
                    if (tuoweiEffect)
                    {
                        ballPool.Despawn(tuoweiEffect.transform, ballPool.transform);
                        tuoweiEffect = null;
                    }
                    RemoveHitEffect();
                    if (CommonDataBubble.current_game_addType == 1)
                    {
                        // The landed bubble is handed over as checkBall before StopBubble runs on
                        // the same container.
                        MoveControlList[indexMoveList].checkBall = _shooter;
                        MoveControlList[indexMoveList].StopBubble();
                    }
                    else
                    {
                        createMesh.checkBall = _shooter;
                        createMesh.StopBubble();
                    }
                }
                else if (_shooter)
                {
                    // Moves by the difference between the computed point and the current position,
                    // so the bubble ends exactly at (nx, ny).
                    _shooter.transform.Translate(nx - sp.x, ny - sp.y, 0);//射出泡泡移动
                }
                else
                {
                    LoadShooterBubble();
                }
            }

        }
        // Pressure is independent of shooting: it runs on every fixed step while the game is not
        // paused, is not won or lost, is in the 缓慢压迫 mode and costCoin is set.
        if (!CommonDataBubble.game_is_pause)
        {
            if (!iswinorlose && CommonDataBubble.current_game_type == CommonDataBubble.GAME_TYPE.缓慢压迫)
            {
                if (costCoin)
                {
                    pressTimeSet += 0.02f;
                    if (pressTimeSet >= targetPress / 100f)
                    {
                        pressTimeSet = 0.0f;
                        // The bound's top moves by the same 0.2 as ball_parent, so the collision
                        // bounds stay aligned with the lowered bubbles.
                        _boundRect.top -= 0.2f;
                        pressVec.Set(0, -0.2f, 0);
                        ball_parent.transform.Translate(pressVec);
                        UpdateUnderpressure();
                    }
                }
            }
        }

    }

    void Update()
    {
        // While paused or finished, the aim line is cleared once if isCancleTouch asks for it, and
        // nothing else runs.
        if (CommonDataBubble.game_is_pause || iswinorlose)
        {
            if (isCancleTouch)
            {
                ClearLingArrayPoint();
                isCancleTouch = false;
            }
            return;
        }
        else
        {
            // Time-limited mode hands the elapsed time to WinOrLose; other modes pass 0. Example:
            // at 60 frames per second, 7 frames add about 0.117, which passes 0.1, so the check
            // runs roughly six times a second.
            if (CommonDataBubble.current_game_type == CommonDataBubble.GAME_TYPE.限时挑战)
            {
                timewinUpdate += Time.deltaTime;
                if (timewinUpdate > 0.1f)
                {
                    if (!iswinorlose && gamecanstar)
                    {
                        WinOrLose(timewinUpdate);
                    }
                    timewinUpdate = 0.0f;
                }
            }
            else
            {
                timewinUpdate += Time.deltaTime;
                if (timewinUpdate > 0.1f)
                {
                    timewinUpdate = 0.0f;
                    if (!iswinorlose && gamecanstar)
                    {
                        WinOrLose(0.0f);
                    }
                }
            }
        }

        // Touch input is ignored during the guide and while _firedJudge is set.
        if (isGuide || _firedJudge)
        {
            return;
        }
        UpdateTouch();
    }

    //广告显示

    void InitAds()
    {
    }

    public void DestroyAdsView()
    {
    }

    public void showAds()
    {
    }
    void OnInterstitialLoaded()
    {

    }

    //激励视频——上墙用
    public bool AdsReward;
    public GameObject AdsRewardBox;
    public GameObject RewardBubble;
    public ProgressChange p_change;
    public numChanged n_change;
    public Propsscript p_clour;
    public Propsscript p_clean;
    public UILabel ShootBallNumber;
    //奖励泡泡
    public GameObject reward_change;
    [HideInInspector]
    public RewardProgress rewardChangeScri;
    float current_x;
    float current_y;
    //线场景里数量
    public GameObject LineQiu;
    //记录位置点
    Vector3 SetPoint;
    Vector3 SetLine;
    public Sprite[] sprite_qiu;
    Bubble.Type LineType;
    int current_line_point;
    int left_point;
    int right_point;
    bool left_is_canRecord;
    bool right_is_canRecord;
    bool reward_is_special_ball;
    //haveHit
    bool HitCreateBomb;

    GameObject lineMesh;

    /// <summary>
    /// Set true when an interstitial finishes loading, and false when one opens or fails to load.
    /// </summary>
    [HideInInspector]
    public bool IsInterstisialsAdReady;
    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }
    void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;

    }
    void OnInAppRequest(string productId)
    {

    }
    void HandleInterstitialDidFailWithErrorAction()
    {

        IsInterstisialsAdReady = false;
    }

    void HandleInterstitialAdDidLoadAction()
    {

    }

    void HandleInterstitialAdDidFinishAction()
    {

    }


    public GameObject StarImageLeft;
    public GameObject StarImageMiddle;
    public GameObject StarImageRight;

    /// <summary>
    /// Tag 1, 2 and 3 map to the left, middle and right star images; any other tag does nothing.
    /// </summary>
    public void setStarImage(int tag,bool var) {
        switch (tag)
        {
            case 1:
                StarImageLeft.SetActive(var);
                break;
            case 2:
                StarImageMiddle.SetActive(var);
                break;
            case 3:
                StarImageRight.SetActive(var);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Objects are looked up by name. A missing child makes Find return null, and the following
    /// .gameObject then throws. GameObject.Find also only sees active objects.
    /// </summary>
    void InitPanel()
    {

        canvas = GameObject.Find("UI Root");
        planbg = canvas.transform.Find("PanelBG").gameObject;
        planwin = canvas.transform.Find("Panelwin").gameObject;
        planlose = canvas.transform.Find("Panellose").gameObject;
        planbuybubble = canvas.transform.Find("Panel_buy_bubble").gameObject;
        BuyBubbleSet = planbuybubble.transform.Find("SetButton").gameObject;
        planbuytime = canvas.transform.Find("Panel_buy_time").gameObject;
        BuyTimeSet = planbuytime.transform.Find("SetButton").gameObject;
        BuyTimeOk = planbuytime.transform.Find("Buttonok").gameObject;
        hugePopEffectpos = GameObject.Find("HugePopFire1");
        panelMain = canvas.transform.Find("PanelMain").gameObject;
        levelTarget=panelMain.transform.Find("LevelTarget").gameObject;
        plane_animation = GameObject.Find("Plane_animation");
        sprite_animation = plane_animation.GetComponent<Sprite_Animation>();
        lineMesh = GameObject.Find("lineMesh");

        panelFinger = canvas.transform.Find("PanelFinger").gameObject;

        createMesh = CreateParent.GetComponent<CreateMesh>();
        bull_path = bullbegin.GetComponent<bullpath>();

        initLineArray();
    }

    void initEffect()
    {
        // The list order fixes the ParticleExamples index: effect1 is index 0 and effect31 is
        // index 30. The hidden effect19 is still included.
        List<GameObject> effects = new List<GameObject>
        {
            effect1, effect2, effect3, effect4, effect5, effect6, effect7, effect8,
            effect9, effect10, effect11, effect12, effect13, effect14, effect15, effect16,
            effect17, effect18, effect19, effect20, effect21, effect22, effect23, effect24,
            effect25, effect26, effect27, effect28, effect29, effect30, effect31
        };
        ParticleExamples = effects.ToArray();
    }

    void initData()
    {
        // Clears the static per-level counters, combo, time and star values so a new level does
        // not inherit them.
        CommonDataBubble.menulayer_iscanplay = true;
        CommonDataBubble.game_is_pause = false;
        CommonDataBubble.current_bull_number = 0;
        CommonDataBubble.current_Fraction = 0f;
        CommonDataBubble.max_Fraction = 0f;
        CommonDataBubble.current_level_add_coin = 0;
        CommonDataBubble.Combo_number = 0;
        CommonDataBubble.Combo_RewardBull = 0;
        CommonDataBubble.current_game_time = 0;
        CommonDataBubble.current_game_star = 0;
        CommonDataBubble.time_model_show = true;
        CommonDataBubble.game_is_end = false;
        Target_current_time = 0f;
        Target_current_number = 0;
        gamecanstar = false;
        iswinorlose = false;
        ball_is_fire = false;
        _fired = false;
        costCoin = false;
        levelScore.text = "0";
        type_5_wait_time = 0f;
        // Stores the shooter base in screen coordinates through Camera.main.
        shoot_point_move = Camera.main.WorldToScreenPoint(shoot_point.transform.position);
        hingeNumber = 0;
        CommonDataBubble.current_game_addType = 0;
        rowOfMoveR = 0;
        colMax = 0;
        colMin = 10;
        AddLine = 5;
        CommonDataBubble.moveModeAlive = false;
        ShootBallNumber.text = "0";
        monster_54.SetActive(false);
        starFlySet.Reset();
        haveBounce = false;
        // The bounce position starts at the shooter itself, so no bounce point is carried over
        // from a previous shot.
        BouncePosition = GetShooterPosition();
        haveScheme = false;
        LineType = Bubble.Type.None;
        rewardChangeScri.setValue(0);
        // Besides the top-damage numbers, the leftover monster and bomb objects of the previous
        // level are destroyed.
        initTopNum();
        initOtherData();
    }

    void setColliderTrigger()
    {
        // All ten pen colliders become triggers. Each must be assigned, or the loop stops with an
        // exception before finishing.
        Collider2D[] pens = { pen1, pen2, pen3, pen4, pen5, trigPen1, trigPen2, trigPen3, trigPen4, trigPen5 };
        foreach (Collider2D pen in pens)
        {
            pen.isTrigger = true;
        }
    }

    void setColliderCloseTrigger()
    {
        Collider2D[] pens = { pen1, pen2, pen3, pen4, pen5, trigPen1, trigPen2, trigPen3, trigPen4, trigPen5 };
        foreach (Collider2D pen in pens)
        {
            pen.isTrigger = false;
        }
    }

    void initOtherData()
    {
        // The Unity bool test skips entries already destroyed. Destroy only takes effect at frame
        // end, while the list is emptied at once.
        foreach (Bubble monster in ball_monster_list)
        {
            if (monster)
            {
                Destroy(monster.gameObject);
            }
        }
        ball_monster_list.Clear();

        foreach (CreateBombControl bomb in ball_98_list)
        {
            if (bomb)
            {
                Destroy(bomb.gameObject);
            }
        }
        ball_98_list.Clear();
    }

    /// <summary>
    /// Only sets the flag; the reward choice itself depends on whatever code reads
    /// reward_is_special_ball.
    /// </summary>
    public void RewardSpecialBall()
    {
        reward_is_special_ball = true;
    }

    void initLineArray()
    {
        // The lists are built only once. A second call returns early, and this also keeps the [i]
        // indexing below valid, because every list starts empty.
        if (linearray.Count > 0)
        {
            return;
        }
        for (int i = 0; i < linepoint_numner; i++)
        {
            //第一组
            GameObject point = Instantiate<GameObject>(LineQiu);
            point.transform.parent = lineMesh.transform;
            linearray.Add(point);
            linearray_render.Add(point.GetComponent<SpriteRenderer>());
            linearray_render[i].enabled = false;
            linearray[i].transform.parent = lineMesh.transform;
            // Records each point's world position right after creation and parenting.
            linearray_position.Add(point.transform.position);

            //第二组
            GameObject middlePoint = Instantiate<GameObject>(LineQiu);
            middlePoint.transform.parent = lineMesh.transform;
            linearray_mRender.Add(middlePoint.GetComponent<SpriteRenderer>());
            linearray_mRender[i].enabled = false;
            linearray_middle.Add(middlePoint);
            linearray_middle_bool.Add(true);

            //第三组
            GameObject endPoint = Instantiate<GameObject>(LineQiu);
            endPoint.transform.parent = lineMesh.transform;
            linearray_eRender.Add(endPoint.GetComponent<SpriteRenderer>());
            linearray_eRender[i].enabled = false;
            linearray_end.Add(endPoint);
            linearray_end_bool.Add(true);
        }
        // The guide points must exist before lineOfBull runs.
        lineOfBull();
    }

    public GameObject monsterC;
    public GameObject bullbegin;
    public GameObject bullend;
    bullpath bull_path;

    [HideInInspector]
    public GameObject panelFinger;
    Sprite_Animation sprite_animation;

    int current_max_rows;
    bool is_first_loader = false;



    //游戏结束
    public bool iswinorlose;
    /// <summary>
    /// WinOrLose is only called from Update while this is true; initData sets it false at each
    /// level reset.
    /// </summary>
    private bool gamecanstar = false;

    float Target_current_time;
    public int Target_current_number;

    public int Target_quantity;
    public GameObject ball;
    //射击底座
    public GameObject shoot_point;
    public Vector3 shoot_point_move;
    //分数
    public GameObject fraction;

    /// <summary>
    /// Filled by initEffect with exactly 31 entries, effect1 through effect31 in order.
    /// </summary>
    GameObject[] ParticleExamples;

    Bubble.Type bubble_tag;
    Bubble.Type bubble_tag2;
    Vector3 Begin_point;

    [HideInInspector]
    public BubbleGrid _grid;
    [HideInInspector]
    public Bubble _shooter;
    [HideInInspector]
    public Bubble _next;

    /// <summary>
    /// FixedUpdate advances the shooter only while this is true, and clears it when an occupied
    /// landing square discards the shooter.
    /// </summary>
    public bool _fired = false;
    public bool _firedJudge = false;
    public bool ball_is_fire;
    bool ball_is_move = false;

    /// <summary>
    /// Its top edge is lowered by pressure in step with ball_parent.
    /// </summary>
    public LBRect _boundRect;

    //背景音乐
    public AudioClip gamebgclip1;


    public AudioClip win_end_bg;
    public AudioClip win;
    public AudioClip faild;
    public AudioClip btn_click;
    public AudioClip stickClip;
    public AudioClip destroyGroupClip;
    public AudioClip reboundClip;

    public AudioClip shoot01;
    public AudioClip shoot02;
    public AudioClip shoot03;
    public AudioClip exchange;
    public AudioClip reciprocal_tenball;
    public AudioClip cleanball;
    public AudioClip clourball;
    public AudioClip boom0;
    public AudioClip boom1;
    public AudioClip boom2;
    public AudioClip boom3;
    public AudioClip cool;
    public AudioClip good;
    public AudioClip greate;
    public AudioClip timeover;
    public AudioClip daojishi;
    public AudioClip savedog;
    public AudioClip dropMonster;
    public AudioClip winflower;
    public AudioClip winhecai;
    public AudioClip winstarone;
    public AudioClip winstartwo;
    public AudioClip winstarthree;

    public AudioClip boom_blast;
    public AudioClip boom_bubbleball;
    public AudioClip boom_clean;
    public AudioClip boom_color;
    public AudioClip boom_covering;
    public AudioClip boom_transverse;
    public AudioClip boom_turncolor;
    public AudioClip boom_vortext;
    public AudioClip boom_ice;
    public AudioClip boom_snow;
    public AudioClip boom_zengjia;
    public AudioClip boom_jianshao;

    public AudioClip getballeffect;

    public AudioClip mainscenegetstar;

    public AudioClip fiveShoot;
    public AudioClip moveToPoint;
    public AudioClip bubble_hit3;

    public AudioClip reward_sound;

    public AudioClip lightSound;

    public AudioClip pressAlert;

    public Sprite _bubble_1;
    public Sprite _bubble_2;
    public Sprite _bubble_3;
    public Sprite _bubble_4;
    public Sprite _bubble_5;
    public Sprite _bubble_6;
    public Sprite _bubble_7;
    public Sprite _bubble_8;

    public Sprite _bubble_11;
    public Sprite _bubble_12;
    public Sprite _bubble_13;
    public Sprite _bubble_14;
    public Sprite _bubble_31;
    public Sprite _bubble_33;
    public Sprite _bubble_34;
    public Sprite _bubble_35;
    public Sprite _bubble_36;
    public Sprite _bubble_37;
    public Sprite _bubble_38;
    public Sprite _bubble_38_0;
    public Sprite _bubble_41;
    public Sprite _bubble_42;
    public Sprite _bubble_43;
    public Sprite _bubble_44;
    public Sprite _bubble_45;
    public Sprite _bubble_49;
    public Sprite _bubble_51;
    public Sprite _bubble_52;
    public Sprite _bubble_57;
    public Sprite _bubble_58;
    public Sprite _bubble_70;
    public Sprite _bubble_72;
    public Sprite _bubble_73;
    public Sprite _bubble_75;
    public Sprite _bubble_76;
    public Sprite _bubble_78;
    public Sprite _bubble_97;
    public Sprite _bubble_99;

    public GameObject effect1;
    public GameObject effect2;
    public GameObject effect3;
    public GameObject effect4;
    public GameObject effect5;
    public GameObject effect6;
    public GameObject effect7;
    public GameObject effect8;
    public GameObject effect9;
    public GameObject effect10;
    public GameObject effect11;
    public GameObject effect12;
    public GameObject effect13;
    public GameObject effect14;
    public GameObject effect15;
    public GameObject effect16;
    public GameObject effect17;
    public GameObject effect18;
    [HideInInspector]
    public GameObject effect19;
    public GameObject effect20;
    public GameObject effect21;
    public GameObject effect22;
    public GameObject effect23;
    public GameObject effect24;
    public GameObject effect25;
    public GameObject effect26;
    public GameObject effect27;
    public GameObject effect28;
    public GameObject effect29;
    public GameObject effect30;
    public GameObject effect31;
    public GameObject effect_ball_30;
    public GameObject effect_ball_98;
    //使球返回原位置的白光
    public GameObject baiquan;

    public GameObject fiveshooteffect;

    public GameObject tuowei;

    public GameObject loseText1;
    public GameObject loseText2;

    public GameObject xuanwo;
    GameObject win_xuanwo;
    public GameObject winWhitePrefab;
    [HideInInspector]
    public GameObject tuoweiEffect;

    [HideInInspector]
    public float _dx;
    [HideInInspector]
    public float _dy;

    /// <summary>
    /// One flag per grid cell, sized to G.rows × G.cols in Start.
    /// </summary>
    bool[,] _visited;


    GameObject canvas;

    GameObject planbg;
    GameObject planwin;
    GameObject planlose;
    GameObject planbuybubble;
    GameObject BuyBubbleSet;
    GameObject planbuytime;
    GameObject BuyTimeOk;
    GameObject BuyTimeSet;
    GameObject hugePopEffectpos;
    GameObject plane_animation;
    GameObject panelMain;
    GameObject levelTarget;

    GameObject GoogleSave;

    [HideInInspector]
    public SpawnPool ballPool;
    /// <summary>
    /// Reset to zero by initData.
    /// </summary>
    private float type_5_wait_time = 0.0f;

    int last_row_count = 0;

    Vector3 setCreateVec;
    Vector3 particlePosition;

}
