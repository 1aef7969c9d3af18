/*
 * Drives the main in-game HUD. It mirrors the pet's stats from PlayerStateManager onto five room
 * buttons and a level bar using fill tweens, switches which room camera is active, and can put an
 * ad in front of a room change. Awake caches the singleton and its collaborators. Start then fills
 * the bars instantly and opens the saved room with no ad. Later room requests go through
 * OpenScene: if the room is unchanged it only refreshes the bars; otherwise it stores the target
 * in CurrentRoom and runs ChangeRoom either at once or after an ad closes. The shop, food,
 * decoration, dress, sleep and rewarded-video buttons toggle panels and set the pet's animation
 * state.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIHUD : MonoBehaviour {
    /// <summary>
    /// Set in Awake; the static Show and Hide reach the HUD through it, so they throw if called
    /// before this component has woken.
    /// </summary>
    static public UIHUD instance;

    /// <summary>
    /// Found in Awake by scene search and used for stat values, level, experience and the saved
    /// current room; a missing PlayerStateManager makes Start throw.
    /// </summary>
    PlayerStateManager playerstatemanager;

    /// <summary>
    /// Root object that _Show and _Hide switch on and off; both skip it when unassigned.
    /// </summary>
    public GameObject _game_obj;

    public GameObject pro_current;                  // 等级Icon
    public Transform button_shop;                   // 商城按钮
    public Transform button_outdoor;                // 户外活动按钮
    public Transform button_indoor;                 // 室内游戏按钮
    public Transform button_bathroom;               // 洗澡按钮
    public Transform button_kitchenroom;            // 厨房按钮
    public Transform button_bedroom;                // 卧室按钮 
    /// <summary>
    /// Shows the coin total; refreshed by ChangeCurrentCoin and after a finished rewarded video.
    /// </summary>
    public UILabel labelcoin;                       // 商城按钮Label
    /// <summary>
    /// Receives the room name in ChangeRoom, but only while its GameObject is already active.
    /// </summary>
    public UILabel labelDeco;

    /// <summary>
    /// Its CurrentPlayerType picks the sprite suffix for the button fronts and which bedroom camera
    /// opens.
    /// </summary>
    private PlayerAniController _playerani;
    [HideInInspector]
    public ScreenShotControl ScreenShot;

#region 数据相关

    #region ChangdValue
    public UILabel current_level;                                            // 当前等级Label
    public UISprite pro_currentExp;                                             // 当前等级区间的经验值
    /// <summary>
    /// Target fill that ChangeLevelValue keeps for DelayLevelValue when the bar must first run to
    /// full.
    /// </summary>
    float value_next = 0;
    /// <summary>
    /// Level bar tween kept so the delayed second half of a level-up can replay it.
    /// </summary>
    TweenFill LevelFill;
    #endregion

#endregion    

#region 场景数据

    public GameObject outdoor_camera;                                       // 户外活动场景相机
    public GameObject livingroom_camera;                                    // 室内游戏场景相机
    public GameObject kitchen_camera;                                       // 厨房场景相机
    public GameObject bedroom_camera1;                                        // 卧室场景相机
    public GameObject bedroom_camera2;                                        // 卧室场景相机
    public GameObject dress_camera;                                         // 换装场景相机
    public GameObject bath_camera;                                          // 洗澡场景相机
    public GameObject _panelfoodcount;
    public GameObject _buttonsleep;
    public GameObject _buttonsleepAds;
    public GameObject _buttonsnapsleepfood;
    /// <summary>
    /// Room chosen by the latest OpenScene call; ChangeRoom reads it, possibly after an ad, and
    /// _Show uses it to decide on the more-apps button.
    /// </summary>
    PlayerStateManager.Room CurrentRoom;                                    // 点击按钮存储场景

#endregion

#region 商城面板

    public GameObject _panelshop;                                  //商城面板
    public GameObject _buttonshop;                                 //商城按钮
#endregion

#region Panel相关
    public UIPanelLevel panellevel;
    public UIUpgrade UpGrade;
    public UIPanelLoadName LoadName;
    public UIFoodShop FoodShop;
    public GameObject AdsPanel;
#endregion

    public GameObject MoreAppPanel2;
    public GameObject DownLoadPanel;

    /// <summary>
    /// One cached wait, reused on every step of ChangeLabelValue's polling loop instead of a new
    /// object each time.
    /// </summary>
    private WaitForSeconds waitsecond = new WaitForSeconds(0.2f);

    /// <summary>
    /// Runs before any Start, so other scripts may use UIHUD.instance from their own Start.
    /// </summary>
    void Awake() {
        instance = this;
        playerstatemanager = FindObjectOfType<PlayerStateManager>();
        _playerani = FindObjectOfType<PlayerAniController>();
        ScreenShot = GetComponent<ScreenShotControl>();
    }

    /// <summary>
    /// The true flags make every bar jump straight to its value without tweening, and OpenScene
    /// with is_first_load skips both the same-room check and the ads.
    /// </summary>
    void Start() {
        if (MobileAdsManager.main != null)
        {
            MobileAdsManager.main.ShowBannerAds(TextAnchor.UpperCenter);
        }
        // 初始化背景面板数据
        InitPanelData(true);
        OpenScene(playerstatemanager.GetCurrentRoom(), true);
    }

    static public void Show()
    {
        instance._Show();
    }

    /// <summary>
    /// The more-apps button is shown only outside OutDoor and DressRoom, the same rule ChangeRoom
    /// applies.
    /// </summary>
    public void _Show()
    {
        if (_game_obj != null)
        {
            _game_obj.SetActive(true);
        }

        if (CurrentRoom != PlayerStateManager.Room.OutDoor && CurrentRoom != PlayerStateManager.Room.DressRoom&&MoreAppsHandler.Instance!=null)
        {
            MoreAppsHandler.Instance.ShowButton();
        }
    }

    static public void Hide()
    {
        instance._Hide();
    }

    public void _Hide()
    {
        if (_game_obj != null)
        {
            _game_obj.SetActive(false);
        }

        if (MoreAppsHandler.Instance != null)
        {
            MoreAppsHandler.Instance.HideButton();
        }
    }

    /// <summary>
    /// Refreshes the level, the five stat bars and the coin count. _is_first chooses instant fills
    /// over animated ones. The last call gives the shop button the front sprite of the current pet.
    /// </summary>
    private void InitPanelData(bool _is_first = false)
    {
        ChangeCurrentLevelData();                     // 修改当前等级数据
        ChangeValueOutDoor(_is_first);                // 修改户外游戏体力值
        ChangevalueInDoor(_is_first);                 // 修改室内游戏体力值
        ChangevalueBathRoom(_is_first);               // 修改沐浴体力值
        ChangeValueBedRoom(_is_first);                // 修改睡觉体力值
        ChangeValuekithenRoom(_is_first);             // 修改喂食体力值
        ChangeCurrentCoin();                          // 更新当前的金币数量
        ChangeButtonBgFront(button_shop);             // 修改前景色
    }

    public void ChangeCurrentCoin()
    {
        labelcoin.text = PlayerPrefsKey.GetGameCoins().ToString();
    }

    /// <summary>
    /// The current fill is passed as the start and the experience share of this level as the
    /// target, so ChangeLevelValue can treat a target below the current fill as a level-up.
    /// </summary>
    public void ChangeCurrentLevelData()
    {
        if (current_level != null)
        {
            current_level.text = string.Empty + playerstatemanager.CurrentLevel.ToString();
        }

        if (pro_currentExp != null)
        {
            ChangeLevelValue(pro_currentExp.transform, pro_currentExp.fillAmount, playerstatemanager.CurrentExp / playerstatemanager.GetLevelExp());
        }
    }

    /// <summary>
    /// Each of these five methods pairs one room button with one stat: outdoor with happy, indoor
    /// with intelligence, bath with clean, kitchen with hunger, bedroom with sleep.
    /// </summary>
    public void ChangeValueOutDoor(bool _is_first = false)
    {
        ChangeButtonBgFront(button_outdoor);

        ChangePlayerStateValue(button_outdoor, playerstatemanager.PlayerValueHappy, _is_first);
    }

    public void ChangevalueInDoor(bool _is_first = false)
    {
        ChangeButtonBgFront(button_indoor);

        ChangePlayerStateValue(button_indoor, playerstatemanager.PlayerValueIntelligence, _is_first);
    }

    public void ChangevalueBathRoom(bool _is_first = false)
    {
        ChangeButtonBgFront(button_bathroom);

        ChangePlayerStateValue(button_bathroom, playerstatemanager.PlayerValueClean, _is_first);
    }

    public void ChangeValuekithenRoom(bool _is_first = false)
    {
        ChangeButtonBgFront(button_kitchenroom);

        ChangePlayerStateValue(button_kitchenroom, playerstatemanager.PlayerValueHunger, _is_first);
    }

    public void ChangeValueBedRoom(bool _is_first = false)
    {
        ChangeButtonBgFront(button_bedroom);

        ChangePlayerStateValue(button_bedroom, playerstatemanager.PlayerValueSleep, _is_first);
    }

    /// <summary>
    /// Builds "DownBgFront" plus the pet's keyword so the front art matches the selected pet; the
    /// button needs a child named SpriteFront, or Find returns null and this throws.
    /// </summary>
    private void ChangeButtonBgFront(Transform _obj)
    {
        _obj.Find("SpriteFront").GetComponent<UISprite>().spriteName = "DownBgFront" + PlayerPrefsKey.GetPlayerkeyWords(_playerani.CurrentPlayerType);
    }

    /// <summary>
    /// Stats on a 0–100 scale become fills from 0 to 1. Example: a value of 25 gives the main bar
    /// 0.25, the second bar 0.27, and shows the warning backdrop.
    /// </summary>
    private void ChangePlayerStateValue(Transform _button, float _value, bool _is_first = false)
    {
        // The threshold is inclusive, so a stat of exactly 30 already shows the warning backdrop.
        if (_value <= 30.0f)
        {
            _button.Find("SpriteProgressBg").gameObject.SetActive(true);
        }
        else
        {
            _button.Find("SpriteProgressBg").gameObject.SetActive(false);
        }

        if (_is_first)
        {
            _button.Find("SpriteProgress").GetComponent<UISprite>().fillAmount = _value / 100.0f;
            // The second bar sits 0.02 ahead of the main one, leaving a thin edge visible past it.
            _button.Find("SpriteProgress1").GetComponent<UISprite>().fillAmount = _value / 100.0f + 0.02f;
        }
        else
        {
            // Animated path: the main bar tweens from its present fill and starts the percentage
            // label. The second bar passes _is_level, so it runs at the faster rate and starts no
            // label.
            ChangeValue(_button.Find("SpriteProgress"), _button.Find("SpriteProgress").GetComponent<UISprite>().fillAmount, _value / 100.0f);
            ChangeValue(_button.Find("SpriteProgress1"), _button.Find("SpriteProgress1").GetComponent<UISprite>().fillAmount + 0.02f, _value / 100.0f + 0.02f, true);
        }
    }

    /// <summary>
    /// Restarts the tween even if it is already playing. Duration grows with distance: going from
    /// 0.8 to 0.3 takes 0.5×10 = 5 s on a main bar or 0.5×5 = 2.5 s with _is_level; equal values
    /// give a zero duration.
    /// </summary>
    private void ChangeValue(Transform _button, float _current_value, float _next_value, bool _is_level = false)
    {
        TweenFill _tw = _button.GetComponent<TweenFill>();
        _tw.enabled = true;
        _tw.from = _current_value;
        _tw.to = _next_value;
        if (_is_level)
        {
            _tw.duration = Mathf.Abs(_current_value - _next_value) * 5.0f;
        }
        else
        {
            _tw.duration = Mathf.Abs(_current_value - _next_value) * 10.0f;
        }
        _tw.style = UITweener.Style.Once;
        _tw.ResetToBeginning();
        _tw.PlayForward();

        // Only main bars drive the percentage label, so each stat change starts a single label
        // coroutine.
        if (!_is_level)
        {
            StartCoroutine(ChangeLabelValue(_button, _next_value));
        }
    }

    /// <summary>
    /// Handles three cases. If the target is below the current fill and the bar is not full, this
    /// is a level-up: it tweens to 1, then DelayLevelValue tweens from 0. For 0.9 to 0.2 that is
    /// 0.1×5 = 0.5 s, then 0.2×5 = 1 s. A full bar restarts from 0. Otherwise it tweens directly.
    /// </summary>
    private void ChangeLevelValue(Transform _button, float _current_value, float _next_value)
    {
        TweenFill _tw = _button.GetComponent<TweenFill>();
        _tw.enabled = true;
        LevelFill = _tw;
        value_next = _next_value;
        if (_current_value > _next_value && _current_value < 1.0f)
        {
            _tw.from = _current_value;
            _tw.to = 1.0f;
            _tw.duration = Mathf.Abs(1.0f - _current_value) * 5.0f;
            // Cancelling a pending follow-up keeps two quick level-ups from running the old second
            // half; value_next has already been updated, so the new call uses the latest target.
            if (IsInvoking("DelayLevelValue"))
            {
                CancelInvoke("DelayLevelValue");
            }
            Invoke("DelayLevelValue", _tw.duration);
        }
        else if (_current_value < 1.0f)
        {
            _tw.from = _current_value;
            _tw.to = _next_value;
            _tw.duration = Mathf.Abs(_current_value - _next_value) * 5.0f;
        }
        else {
            _tw.from = 0;
            _tw.to = _next_value;
            _tw.duration = _next_value * 5.0f;
        }
        _tw.style = UITweener.Style.Once;
        _tw.ResetToBeginning();
        _tw.PlayForward();
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it silently stops the second half of a level-up
    /// animation.
    /// </summary>
    private void DelayLevelValue()
    {
        LevelFill.from = 0.0f;
        LevelFill.to = value_next;
        LevelFill.duration = value_next * 5.0f;
        LevelFill.style = UITweener.Style.Once;
        LevelFill.ResetToBeginning();
        LevelFill.PlayForward();
    }

    /// <summary>
    /// Shows the CurrentValue label under the button's parent and writes the truncated percentage
    /// every 0.2 s, so a fill of 0.456 reads "45%". The loop stops once the fill equals the target,
    /// then after 0.5 s the label fades out through its TweenAlpha.
    /// </summary>
    IEnumerator ChangeLabelValue(Transform _button, float _next_value)
    {
        UILabel _label = _button.parent.Find("CurrentValue").GetComponent<UILabel>();
        _label.gameObject.SetActive(true);
        _label.alpha = 1.0f;
        UISprite _sprite = _button.GetComponent<UISprite>();
        while (true)
        {
            _label.text = (int)(_sprite.fillAmount * 100) + "%";
            if (_sprite.fillAmount == _next_value)
            {
                break;
            }
            yield return waitsecond;
        }

        yield return new WaitForSeconds(0.5f);
        TweenAlpha _tw = _label.GetComponent<TweenAlpha>();
        _tw.enabled = true;
        _tw.style = UITweener.Style.Once;
        _tw.ResetToBeginning();
        _tw.PlayForward();
    }

    /// <summary>
    /// Deactivates whatever object it is handed.
    /// </summary>
    public void OnFinshTextValueChange(GameObject _obj)
    {
        _obj.SetActive(false);
    }

    /// <summary>
    /// Each of these room openers ignores the click while the pointer is over a uGUI element, so a
    /// tap on an overlay does not also switch rooms.
    /// </summary>
    public void OpenOutDoorScene()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }
        OpenScene(PlayerStateManager.Room.OutDoor, false);
    }

    public void OpenLivingRoomScene()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }
        OpenScene(PlayerStateManager.Room.LivingRoom, false);
    }

    public void OpenKitchenScene()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }
        OpenScene(PlayerStateManager.Room.Kitchenroom, false);
    }

    public void OpenBedRoomScene()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }
        OpenScene(PlayerStateManager.Room.BedRoom, false);
    }

    /// <summary>
    /// Dress and bath store the room being left in BeforeRoom before switching, and do not check
    /// the pointer.
    /// </summary>
    public void OpenDressScene()
    {
        PlayerPrefsKey.BeforeRoom = playerstatemanager.GetCurrentRoom();
        OpenScene(PlayerStateManager.Room.DressRoom, false);
    }

    public void OpenBathScene()
    {
        PlayerPrefsKey.BeforeRoom = playerstatemanager.GetCurrentRoom();
        OpenScene(PlayerStateManager.Room.BathRoom, false);
    }

    /// <summary>
    /// 根据类型打开相关场景
    /// </summary>
    /// <param name="_room"></param>
    /// <param name="is_first_load"></param>
    private void OpenScene(PlayerStateManager.Room _room, bool is_first_load = false)
    {
        // Reopening the room already shown only re-tweens the bars: no ad is shown and no camera
        // changes.
        if (_room == playerstatemanager.GetCurrentRoom() && !is_first_load)
        {
            // 如果打开的是相同场景，则直接更新状态值
            InitPanelData();
        }
        else {
            // Set before any ad, because ChangeRoom may run later from an ad callback and reads
            // the room from here.
            CurrentRoom = _room;
            if (!is_first_load)
            {
                // Counts room switches since the last ad; every ad branch below resets it to 0.
                PlayerPrefsKey.changeRoomNumber++;

                // 展示插屏广告
                if (MobileAdsManager.main && MobileAdsManager.main.IsInterstitialReady && PlayerPrefsKey.CanShowAds)
                {
                    // Interstitial path: ChangeRoom waits for InterstitialClosed. The handler is
                    // attached just before showing and removed in AdsCallBack.
                    PlayerPrefsKey.changeRoomShowAdsNumber++;
                    PlayerPrefsKey.changeRoomNumber = 0;
                    MobileAdsManager.main.InterstitialClosed += AdsCallBack;
                    MobileAdsManager.main.ShowInterstitialAds(string.Empty);
                }
                else if(Advertisement.IsReady("video") && PlayerPrefsKey.CanShowAds)
                {
                    // A video needs at least 30 s since the last one. For example, if Time.time is
                    // 100 and PreviousTime is 80, the gap is 20 s, so the room switches at once.
                    // The callback records the time and changes room whatever the result.
                    if(Time.time - PlayerPrefsKey.PreviousTime >= 30.0f)
                    {
                        PlayerPrefsKey.changeRoomShowAdsNumber++;
                        PlayerPrefsKey.changeRoomNumber = 0;
                        Advertisement.Show("video", new ShowOptions(){
                            resultCallback = delegate (ShowResult result){
                                PlayerPrefsKey.PreviousTime = Time.time;
                                ChangeRoom();
                            }
                        });
                    }
                    else
                    {
                        ChangeRoom();
                    }

                    // While no interstitial is loaded, one is requested so it may be ready for a
                    // later switch.
                    if (MobileAdsManager.main && !MobileAdsManager.main.IsInterstitialReady)
                    {
                        MobileAdsManager.main.RequestInterstitial();
                    }
                }
                else
                {
                    // Fallback when no ad can be shown: a promo window appears if IsFirstMore is
                    // set, an interstitial is requested, and the room switches immediately.
                    if (PlayerPrefsKey.IsFirstMore)
                    {
                        Area730.CrossPromo.CrossPromoController.Instance.ShowPromoWindow();
                    }
                    // 请求插屏广告
                    if (MobileAdsManager.main && !MobileAdsManager.main.IsInterstitialReady)
                    {
                        MobileAdsManager.main.RequestInterstitial();
                    }
                    ChangeRoom();
                }
            }
            else
            {
                // The first load never shows an ad.
                ChangeRoom();
            }
        }
    }

    /// <summary>
    /// Detaches itself before switching, so a later interstitial close does not trigger this room
    /// change again.
    /// </summary>
    private void AdsCallBack()
    {
        MobileAdsManager.main.InterstitialClosed -= AdsCallBack;
        ChangeRoom();
    }

    /// <summary>
    /// Turns off every room camera and room-specific button, saves CurrentRoom to
    /// PlayerStateManager, then enables only what the target room needs. Because everything is
    /// cleared first, only one room camera is left on.
    /// </summary>
    private void ChangeRoom()
    {
        if (CurrentRoom == PlayerStateManager.Room.OutDoor || CurrentRoom == PlayerStateManager.Room.DressRoom)
        {
            if (MoreAppsHandler.Instance != null)
            {
                MoreAppsHandler.Instance.HideButton();
            }
        }
        else
        {
            if (MoreAppsHandler.Instance != null)
            {
                MoreAppsHandler.Instance.ShowButton();
            }
        }
            
        PlayerStateManager.Room _room = CurrentRoom;
        // 关闭所有场景显示
        outdoor_camera.SetActive(false);
        livingroom_camera.SetActive(false);
        kitchen_camera.SetActive(false);
        bedroom_camera1.SetActive(false);
        bedroom_camera2.SetActive(false);
        dress_camera.SetActive(false);
        bath_camera.SetActive(false);
        _panelfoodcount.SetActive(false);
        _buttonsleep.SetActive(false);
        _buttonsnapsleepfood.SetActive(false);
        _buttonsleepAds.SetActive(false);
        // 存储当前场景
        playerstatemanager.SetCurrentRoom(_room);
        if (_room == PlayerStateManager.Room.OutDoor)
        {
            // 打开户外游戏场景
            if (UIOutDoor.instance)
            {
                // Outdoor shows its own common panel and hides the living room's.
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(true);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.HideCommon();
            }
            outdoor_camera.SetActive(true);
            if (labelDeco.gameObject.activeSelf)
                labelDeco.text = "OutDoor";
        }
        else if (_room == PlayerStateManager.Room.LivingRoom)
        {
            if (UIOutDoor.instance)
            {
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }

            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.ShowCommon();
            }
            livingroom_camera.SetActive(true);
            if (labelDeco.gameObject.activeSelf)
                labelDeco.text = "LivingRoom";
        }
        else if (_room == PlayerStateManager.Room.Kitchenroom)
        {
            // 打开厨房场景
            if (UIOutDoor.instance)
            {
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.HideCommon();
            }

            kitchen_camera.SetActive(true);
            _panelfoodcount.SetActive(true);
            if(labelDeco.gameObject.activeSelf)
                labelDeco.text = "Kitchen";
        }
        else if (_room == PlayerStateManager.Room.BedRoom)
        {
            // 打开卧室场景
            if (UIOutDoor.instance)
            {
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.HideCommon();
            }
            // HuskyDog, Puppy and PuppyAndChick use the second bedroom camera; every other pet
            // uses the first.
            switch (_playerani.CurrentPlayerType)
            {
                case PlayerAniController.PlayerType.HuskyDog:
                case PlayerAniController.PlayerType.Puppy:
                case PlayerAniController.PlayerType.PuppyAndChick:
                    bedroom_camera2.SetActive(true);
                    break;
                default:
                    bedroom_camera1.SetActive(true);
                    break;
            }
            _buttonsleep.SetActive(true);
            // The syrup button needs at least one SyrupEnergy and sleep at or below 60. Otherwise
            // the ad button needs a ready rewarded video and sleep at or below 30. For example,
            // sleep 45 with no syrup shows neither.
            if (PlayerPrefsKey.GetCurrentFoodNum("SyrupEnergy") >= 1 && PlayerPrefsKey.GetStateSleepData() <= 60.0f)
            {
                _buttonsnapsleepfood.SetActive(true);
                _buttonsleepAds.SetActive(false);
            }
            else
            {
                _buttonsnapsleepfood.SetActive(false);
                if(Advertisement.IsReady("rewardedVideo") && PlayerPrefsKey.GetStateSleepData() <= 30.0f)
                {
                    _buttonsleepAds.SetActive(true);
                }
                else
                {
                    _buttonsleepAds.SetActive(false);
                }   
            }
            if (labelDeco.gameObject.activeSelf)
                labelDeco.text = "BedRoom";
        }
        else if (_room == PlayerStateManager.Room.DressRoom)
        {
            // 打开换装场景
            if (UIOutDoor.instance)
            {
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.HideCommon();
            }
            // 更新换装显示
            if (UIDressUp.instance)
            {
                UIDressUp.instance.ShowCommon();
            }
            
            // The dress room hides the shop panel and the whole HUD before turning on its camera
            // and the furniture info.
            ButtonShopHide();
            Hide();
            // 开启装扮相机
            dress_camera.SetActive(true);
            if (labelDeco.gameObject.activeSelf)
                labelDeco.text = "DressRoom";

            UIFurnitureInfo.Show();
        }
        else if (_room == PlayerStateManager.Room.BathRoom)
        {
            // 打开洗浴相机
            if (UIOutDoor.instance)
            {
                UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
            }
            if (UILivingRoom.instance)
            {
                UILivingRoom.instance.HideCommon();
            }
            // Bath also hides the dress room's common panel, which is shown only when entering the
            // dress room.
            if (UIDressUp.instance)
            {
                UIDressUp.instance.HideCommon();
            }
            bath_camera.SetActive(true);
            if (labelDeco.gameObject.activeSelf)
                labelDeco.text = "BathRoom";
        }
    }

    /// <summary>
    /// Toggles the shop panel. After the toggle, every click sets the button's three sprites to
    /// depths 10–12, including after ButtonShopHide set them to 1–3.
    /// </summary>
    public void ButtonShop()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }

        // 界面显示隐藏判断
        if (_panelshop.activeSelf)
        {
            ButtonShopHide();
        }
        else
        {
            _panelshop.SetActive(true);
        }
        _buttonshop.GetComponent<UISprite>().depth = 10;
        _buttonshop.transform.Find("Sprite").GetComponent<UISprite>().depth = 11;
        _buttonshop.transform.Find("SpriteFront").GetComponent<UISprite>().depth = 12;
    }

    /// <summary>
    /// Can be called with the panel already closed; it still resets the button sprites to depths
    /// 1–3.
    /// </summary>
    public void ButtonShopHide()
    {
        if (_panelshop.activeSelf)
        {
            _panelshop.SetActive(false);
        }
        _buttonshop.GetComponent<UISprite>().depth = 1;
        _buttonshop.transform.Find("Sprite").GetComponent<UISprite>().depth = 2;
        _buttonshop.transform.Find("SpriteFront").GetComponent<UISprite>().depth = 3;
    }

    /// <summary>
    /// Opens the food shop and puts the pet in Stop. It then hides the shop panel, the HUD and both
    /// rooms' common panels.
    /// </summary>
    public void ButtonFood()
    {
        FoodShop.gameObject.SetActive(true);
        FoodShop._Show();

		RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
		// 设置动物待机状态
		if (_AniMachine)
		{
			_AniMachine.currentState = RepeatStateMachine.AnimalsStates.Stop;
		}
		SoundsManager.Instance.ButtonClick();
		ButtonShopHide();
        Hide();

        if (UIOutDoor.instance)
            UIOutDoor.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
        if (UILivingRoom.instance)
            UILivingRoom.instance.transform.Find("Panel_Common").gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops the pet and hides the shop panel and HUD before showing the furniture info.
    /// </summary>
    public void ButtonDecoration()
    {
        RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
        // 设置动物待机状态
        if (_AniMachine)
        {
            _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Stop;
        }
        SoundsManager.Instance.ButtonClick();
        ButtonShopHide();
        Hide();

        UIFurnitureInfo.Show();
    }

    public void ButonCoin()
    {
    }

    /// <summary>
    /// Goes through OpenDressScene, so the room being left is stored in BeforeRoom.
    /// </summary>
    public void ButtonDress()
    {
        SoundsManager.Instance.ButtonClick();
        OpenDressScene();
        ButtonShopHide();
        Hide();
    }

    /// <summary>
    /// Stores the active scene name under PreviousScene and hides the banner. The first launch goes
    /// straight to Games and clears the flag. After that, Random.Range(0, 3) returns 0, 1 or 2, so
    /// a ready interstitial gets "Games" about one time in three, and otherwise the scene loads
    /// here.
    /// </summary>
    public void SmallGames()
    {
        if(PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }

        PlayerPrefs.SetString("PreviousScene", SceneManager.GetActiveScene().name);
        if (MobileAdsManager.main)
            MobileAdsManager.main.HideBannerAds();

        if (PlayerPrefsKey.IsFirstGameAds)
        {
            PlayerPrefsKey.IsFirstGameAds = false;
            SceneManager.LoadScene("Games");
        }
        else
        {
            int _result = UnityEngine.Random.Range(0, 3);
            if (MobileAdsManager.main && MobileAdsManager.main.IsInterstitialReady && _result == 1)
            {
                MobileAdsManager.main.ShowInterstitialAds("Games");
            }
            else
            {
                SceneManager.LoadScene("Games");
            }
        }
    }

    /// <summary>
    /// Uses one SyrupEnergy, calls ChangeValueSleep with 100, restarts MouseZoon, then applies
    /// ChangeRoom's syrup rule again to decide whether the button stays.
    /// </summary>
    public void ButtonSnapSleepFood()
    {
        PlayerPrefsKey.AddCurrentFood("SyrupEnergy", -1, 5.0f);
        if (PlayerStateManager.instance)
        {
            PlayerStateManager.instance.ChangeValueSleep(100.0f, true);
        }
        if (MouseZoon.instance)
        {
            MouseZoon.instance.Start();
        }
        if (PlayerPrefsKey.GetCurrentFoodNum("SyrupEnergy") >= 1 && PlayerPrefsKey.GetStateSleepData() <= 60.0f)
        {
            _buttonsnapsleepfood.SetActive(true);
            _buttonsleepAds.SetActive(false);
        }
        else
        {
            // The ad button is left as it was when the syrup button goes away.
            _buttonsnapsleepfood.SetActive(false);
        }
    }

    public void ButtonAdsGetSleep()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var _options = new ShowOptions() { resultCallback = HandleShowResultSleep };
            Advertisement.Show("rewardedVideo", _options);
        }
    }

    /// <summary>
    /// Only a finished video gives the sleep boost (ChangeValueSleep with 50); after it, the ad
    /// button stays only if sleep is still at or below 30.
    /// </summary>
    public void HandleShowResultSleep(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            if (PlayerStateManager.instance)
            {
                PlayerStateManager.instance.ChangeValueSleep(50.0f, true);
            }
            if (MouseZoon.instance)
            {
                MouseZoon.instance.Start();
            }
            if (PlayerPrefsKey.GetStateSleepData() <= 30.0f)
            {
                _buttonsleepAds.SetActive(true);
            }
            else
            {
                _buttonsleepAds.SetActive(false);
            }
        }
    }

    public void ButtonLevelShow()
    {
        panellevel._Show();
        panellevel.gameObject.SetActive(true);
    }

    public void ShowAdsPanel()
    {
        AdsPanel.SetActive(true);
    }

    /// <summary>
    /// The pet is put in Stop only when a video actually starts; the panel closes either way.
    /// </summary>
    public void WatchAds()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
            // 设置动物待机状态
            if (_AniMachine)
            {
                _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Stop;
            }
            // 观看视频广告
            var _options = new ShowOptions() { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", _options);
        }
        AdsPanel.SetActive(false);
    }

    /// <summary>
    /// Coins are added only for a finished video, but the pet goes back to Idle for any result.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result) {
            case ShowResult.Finished:
                PlayerPrefsKey.AddGameCoins(50);
                labelcoin.text = PlayerPrefsKey.GetGameCoins().ToString();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
        RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
        // 设置动物待机状态
        if (_AniMachine)
        {
            _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }
    }

    public void CloseAdsPanel()
    {
        AdsPanel.SetActive(false);
        RepeatStateMachine _AniMachine = FindObjectOfType<RepeatStateMachine>();
            // 设置动物待机状态
            if (_AniMachine)
            {
                _AniMachine.currentState = RepeatStateMachine.AnimalsStates.Idle;
            }
    }

    /// <summary>
    /// Blocked while the pointer is over uGUI, while a screenshot is being taken, or while the
    /// screenshot panel is open.
    /// </summary>
    public void ShowMoreApp()
    {
        if(PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }

        if(ScreenShot.IsTakeShot || ScreenShot.ScreenShotPanel.activeSelf)
        {
            return;
        }
        MoreAppPanel2.SetActive(true);
    }

    /// <summary>
    /// Closes the download panel too, so it does not remain on screen without its parent panel.
    /// </summary>
    public void CloseMoreApp()
    {
        if (DownLoadPanel.activeSelf)
        {
            DownLoadPanel.SetActive(false);
        }
        MoreAppPanel2.SetActive(false);
    }
}
