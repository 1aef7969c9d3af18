/*
 * Drives a pet character's animator, audio, sleeping face and behaviour-tree variables from
 * pointer input and UI buttons. Each frame, Update filters out UI, drag and tied states and
 * records press data in TouchBegin, TouchTime and isCanClick. CheckSlipBody reads that data while
 * the button is held, to detect stroking. On release, CheckTouchBody reads it to pick a touched
 * body part, an outdoor ground target or a sideways swipe. Button actions enter through
 * ClickAniButton. Results go out through events that carry integer codes, and saved stats are
 * copied into the tree whenever PlayerPrefsKey.PlayerStateChange fires while enabled.
 */
using UnityEngine;
using System.Collections;
using CrazyMinnow.SALSA;
using System;
using UnityEngine.AI;
using BehaviorDesigner.Runtime;
using System.Collections.Generic;

public class PlayerAniController : MonoBehaviour
{
    public enum PlayerType
    {
        Monkey = 0,
        Puppy = 1,
        Chick = 2,
        Mouse = 3,
        Dragon = 4,
        Snake = 5,
        Rabbit = 6,
        Sheep = 7,
        Pig = 8,
        Pony = 9,
        Calf = 10,
        Tiger = 11,
        Cat = 12,
        PuppyAndChick = 13,
        HuskyDog = 14,
        Dinosaur = 15,
        Bird = 16,
        Parrot = 17,
        Dog = 18,
        Basset = 19,
        Unicorn = 20
    }

    public enum SceneType
    {
        OutDoor = 0,
        KitchenRoom = 1,
        LivingRoom = 2,
        BedRoom = 3,
        BathRoom = 4
    }

    public PlayerType CurrentPlayerType;

    public SceneType CurrentScene;

    public RandomEye EyeSet;

    public delegate void EventHandler(object sender, int name);

    /// <summary>
    /// The int argument is a code. MoveComplete gets -1 when entering the screen, -2 on a ground
    /// tap or IkCall, -3 on StopAction, or the action number.
    /// </summary>
    public event EventHandler MoveComplete;

    public delegate void TouchEventHandler(object sender, int name);

    /// <summary>
    /// TouchCall receives the touch type, 1 to 8, and only when it differs from the touch state
    /// already playing.
    /// </summary>
    public event EventHandler TouchCall;

    /// <summary>
    /// ListenCall receives 0 or 1 when listening starts or stops, and 2 or 3 when speaking starts
    /// or stops.
    /// </summary>
    public event EventHandler ListenCall;

    /// <summary>
    /// MoveCall receives 0 on a ground tap, -1 when a button action starts, and 1 when the pet
    /// snaps back to PlayerPos.
    /// </summary>
    public event EventHandler MoveCall;

    /// <summary>
    /// DragEvent fires with 1 only when a drag starts, never when it ends.
    /// </summary>
    public event EventHandler DragEvent;
    
    /// <summary>
    /// Action number n plays BigActions[n - 1]. Touch type t mostly plays TouchActions[t - 1], and
    /// TouchActions[6] is the entrance sound.
    /// </summary>
    public AudioClip[] BigActions;

    public AudioClip[] TouchActions;

    public AudioSource AudioSet;
    
    public SkinnedMeshRenderer BlendShapes;

    public Transform PlayerPos;
    /// <summary>
    /// Holds the local pose captured in Awake, which ResetPlayerStartPos restores.
    /// </summary>
    private Quaternion startRatate;

    [HideInInspector]
    public Animator playerAni = null;
    Vector3 TouchBegin;
    [HideInInspector]
    public RepeatStateMachine repeatSet;                    //两个自动播放类型
    NavMeshAgent PlayerAgent;                               //自动移动动物，停止行走和播放声音
    RandomEyes3D RandomEyeSet;                              //停止动物眨眼
    [HideInInspector]
    public BehaviorTree PlayerTree;                         //停止动物移动交互操作
    /// <summary>
    /// These are looked up by name in Awake and stay unset when there is no BehaviorTree, so every
    /// write is guarded by PlayerTree != null.
    /// </summary>
    SharedFloat PlayerStrength;
    SharedFloat PlayerEnergy;
    SharedFloat PlayerHappy;
    SharedBool PlayerMove;
    SharedBool PlayerAction;

    [HideInInspector]
    public bool HaveClickLand = false;
    /// <summary>
    /// The world point of the last outdoor ground tap that passed the small-movement check.
    /// </summary>
    public Vector3 ClickPoint;
    private ParticleSystem ClickParticle;

    [HideInInspector]
    public bool IsDrag = false;
    public Transform HeadPos;
    public Vector3 EffectOffset;
    public GameObject ClickHeadEffect;

    public int ClickHeadNumber;                             //计算点击头部数量
    public float BeforeTime = 0f;                           //计算点击头部时候间隔时间

    public GameObject SlipBodyEffect;
    public ParticleSystem SlipBodyPar;
    Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// Hold time, in seconds, between raycasts in CheckSlipBody.
    /// </summary>
    float MaxTouchTime = 0.5f;
    [SerializeField]
    bool isCanClick = true;
    float BeginTime;
    /// <summary>
    /// Particle emission rate for stroking. It is kept between 0 and 10 and reset to 3 when the
    /// stroke effect starts.
    /// </summary>
    int EmiCount = 3;

    [HideInInspector]
    public bool IsMove = false;                              //是否被藤蔓捆绑

    public GameObject Ball;                                 //小猫移动时候显示球

    /// <summary>
    /// The last action started for Cat, Bird or Parrot, or -1 for none. It lets a repeated action
    /// replay only after the BigAction state has ended.
    /// </summary>
    int BigActionNumber = -1;

    void Awake()
    {
        //阻止手机待机
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (playerAni == null)
        {
            playerAni = gameObject.GetComponent<Animator>();
        }
        // RepeatStateMachine must be on the same object, because its state is written here without
        // a check.
        repeatSet = gameObject.GetComponent<RepeatStateMachine>();
        repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;

        PlayerAgent = GetComponent<NavMeshAgent>();
        RandomEyeSet = GetComponent<RandomEyes3D>();
        PlayerTree = GetComponent<BehaviorTree>();
        if (PlayerTree != null)
        {
            PlayerStrength = PlayerTree.GetVariable("Strength") as SharedFloat;
            PlayerEnergy = PlayerTree.GetVariable("Energy") as SharedFloat;
            PlayerHappy = PlayerTree.GetVariable("Happy") as SharedFloat;
            PlayerMove = PlayerTree.GetVariable("IsCanMove") as SharedBool;
            PlayerAction = PlayerTree.GetVariable("IsAction") as SharedBool;
        }
        startPosition = this.transform.localPosition;
        startRatate = this.transform.localRotation;
    }

    void OnEnable()
    {
        IsMove = false;

        BigActionNumber = -1;
        // -1 falls to the default case, which loads all three stats before the subscription below
        // delivers single-stat changes.
        ChangePlayerState(-1);
        PlayerPrefsKey.PlayerStateChange += ChangePlayerState;
        if (EyeSet)
        {
            EyeSet.Resume();
        }

        if (ClickHeadEffect != null && ClickHeadEffect.activeSelf)
        {
            ClickHeadEffect.SetActive(false);
        }


        // The bathroom skips the entrance sequence and only sets the repeat state.
        if (CurrentScene != SceneType.BathRoom)
        {
            StartCoroutine(EnterScreen());
        }
        else
        {
            repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        }

    }

    void Start()
    {
        if (ClickParticle == null)
        {
            GameObject temp_Obj = GameObject.Find("ClickCircle");
            if (temp_Obj != null)
            {
                ClickParticle = temp_Obj.GetComponent<ParticleSystem>();
            }
        }
    }

    void OnDisable()
    {
        PlayerPrefsKey.PlayerStateChange -= ChangePlayerState;
    }

    public IEnumerator EnterScreen()
    {
        // When nothing listens to MoveComplete, a Cat tells MoveCatPrologue directly with the same
        // -1 code.
        if (MoveComplete != null)
        {
            MoveComplete(this, -1);
        }
        else if (CurrentPlayerType == PlayerType.Cat)
        {
            MoveCatPrologue moveChat = FindObjectOfType<MoveCatPrologue>();
            if (moveChat)
            {
                moveChat.HandleMoveComplete(this, -1);
            }
        }
        ExitSleep();
        ResetPlayerStartPos();

        // Waits 0.2 s if the animator is not initialized yet, and otherwise one frame, before
        // setting the EnterGame trigger.
        if (!playerAni.isInitialized)
        {
            yield return new WaitForSeconds(0.2f);
        }
        else
        {
            yield return null;
        }

        playerAni.SetTrigger("EnterGame");


        //播放声音
        if (CurrentScene != SceneType.KitchenRoom)
        {
            // The kitchen enters silently.
            PlayAudio(TouchActions[6]);
        }

        repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
    }

    public void EnterSceneEnd()
    {
        // The tree is enabled here and nowhere else in this class.
        if (PlayerTree != null)
        {
            PlayerTree.EnableBehavior();
        }

    }

    void ChangePlayerState(int state)
    {
        if (PlayerTree == null)
        {
            return;
        }
        // Codes: 0 reloads Happy, 2 reloads Strength from hunger, 3 reloads Energy from sleep, and
        // 1 does nothing. Any other value reloads all three.
        switch (state)
        {
            case 0:
                PlayerHappy.Value = PlayerPrefsKey.GetStateHappyData();
                break;
            case 1:
                break;
            case 2:
                PlayerStrength.Value = PlayerPrefsKey.GetStateHungerData();
                break;
            case 3:
                PlayerEnergy.Value = PlayerPrefsKey.GetStateSleepData();
                break;
            default:
                PlayerStrength.Value = PlayerPrefsKey.GetStateHungerData();
                PlayerEnergy.Value = PlayerPrefsKey.GetStateSleepData();
                PlayerHappy.Value = PlayerPrefsKey.GetStateHappyData();
                break;
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    #region Update And TouchBack
    void Update()
    {

        // Over the main UI, every phase of input is ignored, including release. The check below
        // only blocks press and release frames, and it also drops the pending tap.
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }

        //判是否点击的是UI
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            if (PlayerPrefsKey.IsMouseOverUI)
            {
                isCanClick = false;
                return;
            }
        }


        // Touch is ignored while DragPlayerAni is dragging or while the pet is tied.
        if (IsDrag || IsMove) { return; }
        if (UIHUD.instance.MoreAppPanel2.activeSelf || UIHUD.instance.ScreenShot.ScreenShotPanel.activeSelf) { return; }

        // The press position and time are the baseline for stroke speed, the tap-distance check
        // and the swipe distance.
        if (Input.GetMouseButtonDown(0))
        {
            TouchBegin = Input.mousePosition;
            isCanClick = true;
            TouchTime = 0f;
            BeginTime = Time.time;
        }

        if (Input.GetMouseButton(0))
        {
            // Dinosaurs cannot be stroked, but release handling still runs for them.
            if (CurrentPlayerType == PlayerType.Dinosaur)
            {
                return;
            }

            CheckSlipBody();

        }

        if (Input.GetMouseButtonUp(0))
        {
            CheckTouchBody();
        }
    }
    
    void CheckSlipBody()
    {
        // BeginTime is reset every held frame, so speed is pointer movement per second since
        // the previous frame.
        float axis = Mathf.Abs(Input.GetAxis("Mouse X")) + Mathf.Abs(Input.GetAxis("Mouse Y"));
        // Speed is computed every held frame but used only on a raycast frame. For example, an
        // axis sum of 0.3 over 0.02 s gives 15.
        float time = Time.time - BeginTime;
        BeginTime = Time.time;
        float speed = axis / time;
        TouchTime += Time.deltaTime;
        // The raycast runs only after 0.5 s of accumulated hold, so the emission changes at most
        // twice a second.
        if (TouchTime > MaxTouchTime)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            TouchTime = 0;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 800, 1 << LayerMask.NameToLayer("PlayerAni") | 1 << LayerMask.NameToLayer("Puppet")))
            {
                float Distance = Vector2.Distance(Input.mousePosition, TouchBegin);
                // The movement threshold scales with screen width. At 1280 px, the pointer must be
                // more than 8 px from the press point to count as a stroke.
                float divide = 0.00625f * Screen.width;

                if (SlipBodyEffect != null)
                {
                    // The first qualifying hit starts the stroke: it shows the effect, sets Slip,
                    // stops the repeat machine and restarts emission at 3.
                    if (Distance > divide && !SlipBodyEffect.activeSelf)
                    {
                        SlipBodyEffect.SetActive(true);
                        playerAni.SetBool("Slip", true);
                        repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
                        var emission = SlipBodyPar.emission;
                        var rate = emission.rateOverTime;
                        rate.constantMin = 3;
                        rate.constantMax = 3;
                        emission.rateOverTime = rate;
                        EmiCount = 3;
                    }

                    SetParticleEmission(speed);
                }
            }
            else
            {
                if (SlipBodyEffect != null && SlipBodyEffect.activeSelf)
                {
                    // Moving off the body ramps emission down by one step instead of stopping the
                    // effect.
                    SetParticleEmission(0);
                }
            }
        }

    }

    private void SetParticleEmission(float speed)
    {
        var emission = SlipBodyPar.emission;
        var rate = emission.rateOverTime;
        // Both thresholds scale with screen width. At 1280 px, a speed above 53.3 raises the rate
        // by 1, and a speed above 160 also adds 0.1 to the room stat. Anything slower lowers the
        // rate by 1.
        if (speed > 7.5f * Screen.width / 180)
        {
            EmiCount++;
            if (EmiCount > 10)
            {
                EmiCount = 10;
            }
            if (speed > 22.5f * Screen.width / 180)
            {
                AddPlayerStateValue(0.1f);
            }
        }
        else
        {
            EmiCount--;
            if (EmiCount < 0)
            {
                EmiCount = 0;
            }
        }
        // Equal min and max keep the emission rate constant at EmiCount.
        rate.constantMin = EmiCount;
        rate.constantMax = EmiCount;
        emission.rateOverTime = rate;
    }

    /// <summary>
    /// 检测触碰的部位
    /// </summary>
    void CheckTouchBody()
    {
        // Only Cat, Dog and Unicorn end an active stroke on release. For them, that release is
        // consumed and no tap or swipe is processed.
        if ((CurrentPlayerType == PlayerType.Cat ||
            CurrentPlayerType == PlayerType.Dog ||
            CurrentPlayerType == PlayerType.Unicorn) &&
            SlipBodyEffect != null &&
            SlipBodyEffect.activeSelf)
        {
            SlipBodyEffect.SetActive(false);
            playerAni.SetBool("Slip", false);
            repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
            return;
        }

        //移动地面让角色移动位置
        if (Camera.main)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Collider names map to touch types 1-4, 7 and 8. Any hit on the pet's layer claims
            // the tap, even a collider with another name.
            if (Physics.Raycast(ray, out hit, 800, 1 << LayerMask.NameToLayer("PlayerAni")))
            {
                if (hit.collider.name == "Head")
                {
                    ClickPartsAni(1);
                }
                else if (hit.collider.name == "Belly")
                {
                    ClickPartsAni(2);
                }
                else if (hit.collider.name == "LeftFeet")
                {
                    ClickPartsAni(3);
                }
                else if (hit.collider.name == "RightFeet")
                {
                    ClickPartsAni(4);
                }
                else if (hit.collider.name == "Head2")
                {
                    ClickPartsAni(7);
                }
                else if (hit.collider.name == "Belly2")
                {
                    ClickPartsAni(8);
                }

                isCanClick = false;

            }
            else if (Physics.Raycast(ray, out hit, 800, 1 << LayerMask.NameToLayer("MoveLand") | 1 << LayerMask.NameToLayer("Puppet")))
            {
                if (CurrentScene == SceneType.OutDoor)
                {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("MoveLand"))
                    {
                        float Distance = Vector2.Distance(Input.mousePosition, TouchBegin);
                        float divide = 0.00625f * Screen.width;
                        // Uses the same 8 px at 1280 px limit, so a drag that ends on the ground
                        // doesn't set a walk target.
                        if (Distance <= divide)
                        {
                            if (PlayerTree != null)
                            {
                                PlayerMove.Value = true;
                            }
                            ClickPoint = hit.point;
                            //设置特效位置
                            if (ClickParticle)
                            {
                                ClickParticle.transform.position = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
                                ClickParticle.Play();
                            }
                            //停止走路
                            if (MoveComplete != null)
                            {
                                MoveComplete(this, -2);
                            }
                            if (MoveCall != null)
                            {
                                MoveCall(this, 0);
                            }

                            if (ClickHeadEffect != null && ClickHeadEffect.activeSelf)
                            {
                                ClickHeadEffect.SetActive(false);
                            }

                            isCanClick = false;
                        }
                    }
                }
            }

        }

        //点击身体部位，动物反映事件
        if (isCanClick)
        {
            float moveX = Input.mousePosition.x - TouchBegin.x;
            if (moveX < -80 * Screen.width / 480f)
            {
                ClickPartsAni(5);
                AddPlayerStateValue(5f);
            }
            else if (moveX > 80 * Screen.width / 480f)
            {
                ClickPartsAni(6);
                AddPlayerStateValue(5f);
            }
        }

    }

    /// <summary>
    /// Accumulates hold time in CheckSlipBody and is reset on press and after each raycast.
    /// </summary>
    float TouchTime = 0f;
    #endregion

    public void AddPlayerStateValue(float _state_value)
    {
        // Outdoors the value goes to happiness and in the living room to intelligence. Other
        // rooms, or a missing manager, add nothing.
        if (PlayerStateManager.instance)
        {
            if (PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.OutDoor)
            {
                PlayerStateManager.instance.ChangeValueHappy(_state_value, true);
            }
            //判断为客厅时增加智力值
            if (PlayerStateManager.instance.GetCurrentRoom() == PlayerStateManager.Room.LivingRoom)
            {
                PlayerStateManager.instance.ChangeValueIntelligence(_state_value, true);
            }
        }
    }

    public void ClickAniButton(string name)
    {
        // The name must be numeric, since int.Parse throws FormatException otherwise. Numbers
        // index BigActions from 1.
        AnimalAniSet(name);
    }

    #region Ani Control
    void AnimalAniSet(string name)
    {
        int num = int.Parse(name);
        // Button actions are ignored while the entrance animation plays.
        if (playerAni.GetCurrentAnimatorStateInfo(0).IsTag("EnterGame")) { return; }

        //把点击特效关闭
        if (ClickHeadEffect != null && ClickHeadEffect.activeSelf)
        {
            ClickHeadEffect.SetActive(false);
        }
        if (PlayerTree != null)
        {
            if (PlayerMove.Value)
            {
                PlayerMove.Value = false;
            }
        }

        if (PlayerTree != null)
        {
            PlayerAction.Value = true;
        }


        //停止走路
        if (MoveCall != null)
        {
            MoveCall(this, -1);
        }

        repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;


        // Dog and Unicorn only earn points (none for action 5) and report the action. No
        // animation, sound or nav-agent change happens here.
        if (CurrentPlayerType == PlayerType.Dog || CurrentPlayerType == PlayerType.Unicorn)
        {
            //狗狗只有加分
            if (num != 5)
            {
                AddPlayerStateValue(5f);
            }
            if (MoveComplete != null)
            {
                MoveComplete(this, num);
            }
            return;
        }

        if (PlayerAgent != null)
        {
            // The nav agent is switched off so it cannot move the pet during the action.
            PlayerAgent.angularSpeed = 0;
            PlayerAgent.enabled = false;
        }

        //主页动画进入
        if (!playerAni.GetCurrentAnimatorStateInfo(0).IsTag("BigAction"))
        {
            // Triggers EnterAction unless the animator is already in a BigAction state or
            // transitioning into one.
            if (!playerAni.IsInTransition(0) || !playerAni.GetNextAnimatorStateInfo(0).IsTag("BigAction"))
            {
                playerAni.SetTrigger("EnterAction");
            }
        }

        if (CurrentPlayerType == PlayerType.Cat || CurrentPlayerType == PlayerType.Bird || CurrentPlayerType == PlayerType.Parrot)
        {
            playerAni.SetTrigger("EnterAction");
        }

        if (CurrentPlayerType == PlayerType.Cat || CurrentPlayerType == PlayerType.Bird || CurrentPlayerType == PlayerType.Parrot)
        {
            // For these types, pressing the same action twice replays it only once the animator
            // has left the BigAction state.
            if (num != BigActionNumber || (num == BigActionNumber && !playerAni.GetCurrentAnimatorStateInfo(0).IsTag("BigAction")))
            {
                BigActionNumber = num;

                playerAni.SetInteger("ActionType", num);

                //播放声音
                PlayAudio(BigActions[num - 1]);
                AddPlayerStateValue(5f);
                if (MoveComplete != null)
                {
                    MoveComplete(this, num);
                }


                if (IsInvoking("ResetPlayerAfterSleep")) { CancelInvoke("ResetPlayerAfterSleep"); }
                // Invoking again cancels the pending call, so the reset happens 0.15 s after the
                // latest action.
                Invoke("ResetPlayerAfterSleep", 0.15f);
            }

        }
        else if (num != GetCurrentAniType())
        {
            playerAni.SetInteger("ActionType", num);

            //播放声音
            PlayAudio(BigActions[num - 1]);
            AddPlayerStateValue(5f);
            if (MoveComplete != null)
            {
                MoveComplete(this, num);
            }

            if (IsInvoking("ResetPlayerAfterSleep")) { CancelInvoke("ResetPlayerAfterSleep"); }
            Invoke("ResetPlayerAfterSleep", 0.15f);
        }

        ExitSleep();
        SetPlayerLevelValue();
    }

    void ResetPlayerAfterSleep()
    {
        // The mouse keeps its position after an action, while other types snap to PlayerPos.
        if (CurrentPlayerType == PlayerType.Mouse)
        {
            return;
        }
        ResetPlayerIdlePos();
    }

    public void ResetPlayerStartPos()
    {
        this.transform.localPosition = startPosition;
        this.transform.localRotation = startRatate;
    }

    public void ResetPlayerIdlePos()
    {
        if (MoveCall != null)
        {
            MoveCall(this, 1);
        }
        // Takes PlayerPos's world position but its local rotation.
        this.transform.position = PlayerPos.position;
        this.transform.localRotation = PlayerPos.localRotation;
    }
    
    public void EnterSleep()
    {
        if (EyeSet)
        {
            EyeSet.Pause();
        }
        if (RandomEyeSet)
        {
            RandomEyeSet.SetBlink(false);
        }
        // Each listed type has a blend shape that is driven to 100 for sleep. Other types, such as
        // Cat or Dog, keep their face and only stop blinking.
        int BlendShapeType = -1;
        switch (CurrentPlayerType)
        {
            case PlayerType.Monkey:
            case PlayerType.Dragon:
            case PlayerType.Rabbit:
            case PlayerType.Sheep:
            case PlayerType.Pig:
            case PlayerType.Pony:
            case PlayerType.Calf:
            case PlayerType.Tiger:
                BlendShapeType = 7;
                break;
            case PlayerType.Basset:
                BlendShapeType = 10;
                break;
            case PlayerType.Puppy:
            case PlayerType.HuskyDog:
                BlendShapeType = 18;
                break;
            case PlayerType.Mouse:
                BlendShapeType = 18;
                break;
        }


        if (BlendShapeType >= 0)
        {
            if (BlendShapes.GetBlendShapeWeight(BlendShapeType) != 100)
            {
                BlendShapes.SetBlendShapeWeight(BlendShapeType, 100);
            }
        }
    }

    public void ExitSleep()
    {
        int BlendShapeType = -1;
        switch (CurrentPlayerType)
        {
            case PlayerType.Monkey:
            case PlayerType.Dragon:
            case PlayerType.Rabbit:
            case PlayerType.Sheep:
            case PlayerType.Pig:
            case PlayerType.Pony:
            case PlayerType.Calf:
            case PlayerType.Tiger:
                BlendShapeType = 7;
                break;
            case PlayerType.Basset:
                BlendShapeType = 10;
                break;
            case PlayerType.Puppy:
            case PlayerType.HuskyDog:
                BlendShapeType = 18;
                break;
            case PlayerType.Mouse:
                BlendShapeType = 18;
                break;
        }

        if (BlendShapeType >= 0)
        {
            // Writes only when the weight differs. It mirrors EnterSleep with the same per-type
            // index.
            if (BlendShapes.GetBlendShapeWeight(BlendShapeType) != 0)
            {
                BlendShapes.SetBlendShapeWeight(BlendShapeType, 0);
            }
        }
        if (EyeSet)
        {
            EyeSet.Resume();
        }
        if (RandomEyeSet)
        {
            RandomEyeSet.SetBlink(true);
        }
    }

    #endregion

    #region Touch Ani Control

    public void ClickPartsAni(int type)
    {
        // Touches are ignored during button actions and the entrance animation.
        if (playerAni.GetCurrentAnimatorStateInfo(0).IsTag("BigAction")
            || playerAni.GetCurrentAnimatorStateInfo(0).IsTag("EnterGame"))
        {
            return;
        }

        if (PlayerTree != null)
        {
            PlayerAction.Value = true;
        }

        playerAni.SetInteger("TouchType", type);

        repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;

        // Every accepted touch snaps the pet back to PlayerPos and raises MoveCall with 1.
        ResetPlayerIdlePos();

        //防止小奶狗和小鸡叠在一起多次播放一个动作
        if (CurrentPlayerType == PlayerType.HuskyDog && type == GetCurrentPartsType())
        {

        }
        else
        {
            playerAni.SetTrigger("EnterTouch");
        }

        // Sound and TouchCall happen only when the touch differs from the playing touch state.
        // GetCurrentPartsType has no state for 7 or 8, so those always count as new.
        if (type != GetCurrentPartsType())
        {
            //播放声音
            if (CurrentPlayerType == PlayerType.Cat)
            {
                // Cat uses CatAudioSet clips 0-3 for body parts and clip 4 for swipes. Cat back
                // touches (7 and 8) play nothing.
                if (type <= 4)
                {
                    PlayAudio(CatAudioSet.Instance.GetClip(type - 1));
                }
                else if (type == 5 || type == 6)
                {
                    PlayAudio(CatAudioSet.Instance.GetClip(4));
                }
            }
            else if (type == 7 || type == 8) //摸动物后面
            {
                PlayAudio(TouchActions[type]);
            }
            else
            {
                PlayAudio(TouchActions[type - 1]);
            }
            if (TouchCall != null)
            {
                TouchCall(this, type);
            }
        }

        SetPlayerLevelValue();

        //头部点击事件
        if (CurrentPlayerType != PlayerType.HuskyDog && CurrentPlayerType != PlayerType.PuppyAndChick)
        {


            // Head taps less than 2 s apart build a streak, and a longer gap or the first ever tap
            // resets it to 0. For example, six taps under 1 s apart reach 5 and fire the effect 1
            // s after the last one.
            if (type == 1)
            {
                if (BeforeTime == 0f)
                {
                    ClickHeadNumber = 0;
                }
                else
                {
                    if (Time.time - BeforeTime <= 2)
                    {
                        ClickHeadNumber++;
                    }
                    else
                    {
                        ClickHeadNumber = 0;
                    }
                }
                if (IsInvoking("ClickHeadDelay")) { CancelInvoke("ClickHeadDelay"); }
                Invoke("ClickHeadDelay", 1.0f);

                BeforeTime = Time.time;


            }
            else
            {
                // Touching another part cancels the pending head check.
                if (IsInvoking("ClickHeadDelay")) { CancelInvoke("ClickHeadDelay"); }
            }
        }
    }
    #endregion

    /// <summary>
    /// Needs HeadPos to be assigned and a PlayerSoundControl on the same object when the streak
    /// reaches 5.
    /// </summary>
    void ClickHeadDelay()
    {
        //头部特效
        if (ClickHeadNumber >= 5 && ClickHeadEffect != null)
        {
            ClickHeadEffect.transform.position = HeadPos.position + EffectOffset;
            ClickHeadEffect.SetActive(true);
            playerAni.SetTrigger("Head");
            repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
            //播放点击头部声音
            GetComponent<PlayerSoundControl>().HeadStarSound();
        }
    }

    public bool IsCanSpeak()
    {
        //主页动画  Idle 和 Talk
        if (AudioSet.isPlaying)
        {
            return false;
        }
        if (playerAni.GetCurrentAnimatorStateInfo(0).IsTag("Idle")
            || playerAni.GetCurrentAnimatorStateInfo(0).IsTag("Talk"))
        {
            return true;
        }
        return false;
    }

    public void SetSpeakState(bool IsTalk)
    {
        playerAni.SetBool("Speak", IsTalk);
        if (ListenCall != null)
        {
            if (IsTalk)
            {
                ListenCall(this, 2);
            }
            else
            {
                ListenCall(this, 3);
            }
        }
    }

    public void SetListenState(bool IsListen)
    {
        // The Listen parameter is skipped while the animator is inactive, but ListenCall still
        // fires.
        if (playerAni.isActiveAndEnabled)
        {
            playerAni.SetBool("Listen", IsListen);
        }
        if (ListenCall != null)
        {
            if (IsListen)
            {
                ListenCall(this, 0);
            }
            else
            {
                ListenCall(this, 1);
            }
        }
    }

    public void PlayAudio(AudioClip clip, bool Repeat = true, bool oneShot = false)
    {
        if (clip == null)
        {
            return;
        }
        // With Repeat false, the same clip already playing is left alone. By default, it restarts.
        if (!Repeat && AudioSet.isPlaying)
        {
            if (AudioSet.clip == clip)
            {
                return;
            }
        }

        if (oneShot)
        {
            // A one-shot overlays the current clip and leaves AudioSet.clip unchanged.
            AudioSet.PlayOneShot(clip);
        }
        else
        {
            AudioSet.clip = clip;
            AudioSet.Play();
        }
    }

    int GetCurrentAniType()
    {

        AnimatorStateInfo stateInfo = playerAni.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("action1")) { return 1; }
        if (stateInfo.IsName("action2")) { return 2; }
        // Action 3 is also matched by tag, so differently named states tagged action3 count as it.
        if (stateInfo.IsName("action3") || stateInfo.IsTag("action3")) { return 3; }
        if (stateInfo.IsName("action4")) { return 4; }
        if (stateInfo.IsName("action5")) { return 5; }

        return 0;
    }

    int GetCurrentPartsType()
    {
        AnimatorStateInfo stateInfo = playerAni.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("touchHead")) { return 1; }
        // Touch and Click variants of a part map to the same type.
        if (stateInfo.IsName("touchBelly") || stateInfo.IsName("ClickBelly")) { return 2; }
        if (stateInfo.IsName("touchFeet1") || stateInfo.IsName("ClickFeet1")) { return 3; }
        if (stateInfo.IsName("touchFeet2") || stateInfo.IsName("ClickFeet2")) { return 4; }
        if (stateInfo.IsName("turnLeft")) { return 5; }
        if (stateInfo.IsName("turnRight")) { return 6; }
        return 0;
    }

    //设置角色升级属性
    void SetPlayerLevelValue()
    {
    }

    public void SetDragState(bool state)
    {
        IsDrag = state;

        // DragPlayerAni calls this on enable and disable.
        if (IsDrag && DragEvent != null)
        {
            DragEvent(this, 1);
        }
    }

    public void ResetBall()
    {
        if (this.Ball != null)
        {

            if (!Ball.activeSelf)
            {
                Ball.SetActive(true);
            }
            // Ball must have a Rigidbody. Its velocity is cleared before it is placed at a fixed
            // local position.
            Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Ball.transform.localPosition = new Vector3(1.8f, 1.5f, -6);
            PlayerPrefsKey.HaveMoveBall = true;
        }
    }

    public void StopAction()
    {
        if (MoveComplete != null)
        {
            // Clears the sleeping face, cuts audio and forces the animator toward idle after
            // reporting -3.
            MoveComplete(this, -3);
        }
        ExitSleep();
        AudioSet.Stop();
        playerAni.SetTrigger("EnterIdle");
    }

    public void IkCall()
    {
        ExitSleep();
        AudioSet.Stop();
        if (MoveComplete != null)
        {
            // Reports -2, the same code as a ground tap, but without the idle trigger.
            MoveComplete(this, -2);
        }
    }
}
