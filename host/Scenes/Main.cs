// The pet's home scene ("Main"; the game picker goes back to it as "GameScene"): HUD, panels, and one camera root per room.
// Each room's objects are built in their own method (BuildOutDoor, BuildLivingRoom, ...): add a room's contents there.
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.AI;
using static Kit;

/// <summary>
/// Build is the entry point the Scene attribute registers under both names. Every other method
/// builds one part of the object tree and returns it or stores it on the UIHUD, the
/// ScreenShotControl or a room UI.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The order matters. The room UIs look up pets inside rooms that are already built, the state
    /// label is found by a path that BuildHud creates, and MainCare gets the hud only after all its
    /// fields are set.
    /// </summary>
    [Scene("Main", "GameScene")]
    static void Build()
    {
        new GameObject("PlayerStateManager").AddComponent<PlayerStateManager>();
        BuildSounds();

        // UIHUD and ScreenShotControl share the UI root, and both are passed down so that the
        // buttons built later can target them.
        var root = new GameObject("UIRoot");
        var hud = root.AddComponent<UIHUD>();
        var shot = root.AddComponent<ScreenShotControl>();
        BuildHud(root.transform, hud, shot);
        BuildPanels(root.transform, hud, shot);

        // The saved scene has the outdoor root on: UIHUD.Awake finds its pet, and UIHUD.Start opens the saved room.
        hud.outdoor_camera = BuildOutDoor();
        hud.livingroom_camera = BuildLivingRoom();
        hud.kitchen_camera = BuildKitchen();
        // The two bedroom roots come from the same builder and differ only in their names.
        hud.bedroom_camera1 = BuildBedRoom("BedRoomCamera1");
        hud.bedroom_camera2 = BuildBedRoom("BedRoomCamera2");
        hud.dress_camera = BuildDressRoom();
        hud.bath_camera = BuildBathRoom();
        // includeInactive is true because only the outdoor root is active. The living room root in
        // the next call is inactive, and without the flag its pet would not be found.
        BuildOutDoorUI(root.transform, hud.outdoor_camera.GetComponentInChildren<PlayerAniController>(true));
        BuildLivingRoomUI(root.transform, hud.livingroom_camera.GetComponentInChildren<PlayerAniController>(true));
        BuildDressRoomUI(root.transform);
        // These calls run only after the rooms and their UIs exist, and each is given a room root
        // and the UI root.
        MainPlay.OutDoor(hud.outdoor_camera, root.transform);
        MainPlay.LivingRoom(hud.livingroom_camera, root.transform);

        // The talk-back state shows on the HUD.
        var state = root.transform.Find("HUD/LabelState").GetComponent<UILabel>();
        // A new room root must also be added to this list, or its RepeatStateMachines never get
        // the label. includeInactive matters because six of the seven roots are inactive.
        foreach (var room in new[] { hud.outdoor_camera, hud.livingroom_camera, hud.kitchen_camera, hud.bedroom_camera1, hud.bedroom_camera2, hud.dress_camera, hud.bath_camera })
            foreach (var machine in room.GetComponentsInChildren<RepeatStateMachine>(true)) machine.statelbl = state;
        // MainCare is built last, when the HUD, the panels and every room already exist.
        MainCare.Build(hud, root.transform);
    }

    static void BuildSounds()
    {
        var go = new GameObject("SoundsManager");
        var sounds = go.AddComponent<SoundsManager>();
        // There is a single shared AudioSource with playOnAwake turned off by Source.
        sounds.AudioSet = Source(go);
        sounds.BuyFood = Clip("BuyFood");
        sounds.ClickButton = Clip("ClickButton");
        var cat = go.AddComponent<CatAudioSet>();
        // Each CatSounds array holds two clips loaded from Resources/Sounds. A clip name with no
        // matching asset leaves a null entry, because Resources.Load returns null.
        cat.CatSounds1 = new[] { Clip("CatUnhappy1"), Clip("CatHappy1") };
        cat.CatSounds2 = new[] { Clip("CatHungry2"), Clip("CatFull2") };
        cat.CatSounds3 = new[] { Clip("CatHungry3"), Clip("CatFull3") };
        cat.CatSounds4 = new[] { Clip("CatHungry4"), Clip("CatFull4") };
        cat.CatSounds5 = new[] { Clip("CatHungry5"), Clip("CatFull5") };
    }

    // ---------- HUD: level, coins, the need buttons with their bars, the shop button and the room widgets ----------
    static void BuildHud(Transform root, UIHUD hud, ScreenShotControl shot)
    {
        var panel = Child(root, "HUD");
        hud._game_obj = panel;
        // The level label and the experience bar are children of the level button, so they move
        // and hide with it.
        var level = Button(panel.transform, "ButtonLevel", hud, "ButtonLevelShow");
        hud.current_level = Label(level.transform, "LabelLevel");
        hud.pro_currentExp = Bar(level.transform, "SpriteExp");
        hud.labelcoin = Label(panel.transform, "LabelCoin");
        hud.labelDeco = Label(panel.transform, "LabelDeco");
        // This label is deliberately not stored on the hud, because Build finds it by path later
        // and hands it to every RepeatStateMachine.
        Label(panel.transform, "LabelState");

        var shop = Button(panel.transform, "ButtonShop", hud, "ButtonShop");
        Sprite(shop.transform, "Sprite");
        Sprite(shop.transform, "SpriteFront");
        // The shop button is stored twice, once as its Transform and once as its GameObject, in
        // two separate UIHUD fields.
        hud.button_shop = shop.transform;
        hud._buttonshop = shop;
        hud._panelshop = BuildShopPanel(panel.transform, hud);

        // Each need button opens its room through the UIHUD method named here and returns its
        // Transform for the HUD to keep.
        hud.button_outdoor = NeedButton(panel.transform, "ButtonOutDoor", hud, "OpenOutDoorScene");
        hud.button_indoor = NeedButton(panel.transform, "ButtonLivingRoom", hud, "OpenLivingRoomScene");
        hud.button_kitchenroom = NeedButton(panel.transform, "ButtonKitchen", hud, "OpenKitchenScene");
        hud.button_bedroom = NeedButton(panel.transform, "ButtonBedRoom", hud, "OpenBedRoomScene");
        hud.button_bathroom = NeedButton(panel.transform, "ButtonBath", hud, "OpenBathScene");

        Button(panel.transform, "ButtonGames", hud, "SmallGames");
        Button(panel.transform, "ButtonShot", shot, "CaptureRenderTexture");
        Button(panel.transform, "ButtonAds", hud, "ShowAdsPanel");
        // Passing more.transform as the parent makes the ButtonMoreApp a child of the MoreApps
        // object.
        var more = Child(panel.transform, "MoreApps").AddComponent<MoreAppsHandler>();
        more.button = Button(more.transform, "ButtonMoreApp", hud, "ShowMoreApp");

        hud._panelfoodcount = Child(panel.transform, "PanelFoodCount", false);
        hud._buttonsleep = Child(panel.transform, "ButtonSleep", false);
        // Button has no inactive flag, so these buttons are built active, wired, and then hidden
        // on the next line.
        hud._buttonsnapsleepfood = Button(panel.transform, "ButtonSleepFood", hud, "ButtonSnapSleepFood");
        hud._buttonsnapsleepfood.SetActive(false);
        hud._buttonsleepAds = Button(panel.transform, "ButtonSleepAds", hud, "ButtonAdsGetSleep");
        hud._buttonsleepAds.SetActive(false);
    }

    // The shop button's panel: the food shop, decoration and dress-room buttons.
    static GameObject BuildShopPanel(Transform hudPanel, UIHUD hud)
    {
        // The shop panel starts hidden, and only the dress button is built into it here.
        var panel = Child(hudPanel, "PanelShop", false);
        Button(panel.transform, "ButtonDress", hud, "ButtonDress");
        return panel;
    }

    // A need button: the room it opens, its two bars (with fill tweens), the low-value warning and the percent label.
    static Transform NeedButton(Transform parent, string name, UIHUD hud, string method)
    {
        // Button also sets the sprite name to the button's name, so the atlas needs a sprite
        // called, for example, "ButtonKitchen".
        var button = Button(parent, name, hud, method).transform;
        Sprite(button, "SpriteFront");
        // The progress background starts hidden, while the two bars below it start visible but
        // with their fill tweens disabled.
        Child(button, "SpriteProgressBg", false);
        Bar(button, "SpriteProgress");
        Bar(button, "SpriteProgress1");
        var value = Label(button, "CurrentValue");
        // The value label fades from fully opaque to transparent over 0.5 s. The tween stays
        // disabled until something enables it.
        var fade = value.gameObject.AddComponent<TweenAlpha>();
        fade.from = 1f;
        fade.to = 0f;
        fade.duration = 0.5f;
        fade.enabled = false;
        // When the fade finishes, OnFinshTextValueChange is called with the label's own GameObject
        // as its argument.
        Wire(fade.onFinished, hud, "OnFinshTextValueChange", value.gameObject);
        value.gameObject.SetActive(false);
        return button;
    }

    // ---------- full-screen panels: level, upgrade, naming, food shop, ads, more apps, screenshot, decoration ----------
    static void BuildPanels(Transform root, UIHUD hud, ScreenShotControl shot)
    {
        hud.panellevel = BuildLevelPanel(root, hud);
        hud.UpGrade = BuildUpgradePanel(root);
        hud.LoadName = BuildNamePanel(root);

        // The food shop is only an empty hidden panel with the UIFoodShop component, and no
        // children are built here.
        hud.FoodShop = Child(root, "PanelFoodShop", false).AddComponent<UIFoodShop>();

        hud.AdsPanel = Child(root, "PanelAds", false);
        Button(hud.AdsPanel.transform, "ButtonWatch", hud, "WatchAds");
        Button(hud.AdsPanel.transform, "ButtonClose", hud, "CloseAdsPanel");

        hud.MoreAppPanel2 = Child(root, "PanelMoreApp", false);
        Button(hud.MoreAppPanel2.transform, "ButtonClose", hud, "CloseMoreApp");
        // The download panel is nested inside the more-app panel, and both start hidden.
        hud.DownLoadPanel = Child(hud.MoreAppPanel2.transform, "PanelDownLoad", false);
        MoreAppsPanels.Fill(hud.MoreAppPanel2, hud.DownLoadPanel);

        shot.ScreenShotPanel = Child(root, "PanelScreenShot", false);
        shot.TextureShot = Child(shot.ScreenShotPanel.transform, "TextureShot").AddComponent<UITexture>();
        Button(shot.ScreenShotPanel.transform, "ButtonSave", shot, "SaveScreenShot");
        Button(shot.ScreenShotPanel.transform, "ButtonShare", shot, "ShareTexture");
        Button(shot.ScreenShotPanel.transform, "ButtonClose", shot, "CloseScreenShot");
        // The shutter sound gets its own AudioSource on the UI root, separate from the
        // SoundsManager's source.
        shot.AudioShot = Source(root.gameObject);
        shot.AudioShot.clip = Clip("Shot");

        // The UIFurnitureInfo object itself stays active while its Panel child starts hidden.
        var furniture = Child(root, "UIFurnitureInfo").AddComponent<UIFurnitureInfo>();
        furniture._game_obj = Child(furniture.transform, "Panel", false);
        Button(furniture._game_obj.transform, "ButtonBack", furniture, "Buttonback");
    }

    static UIPanelLevel BuildLevelPanel(Transform root, UIHUD hud)
    {
        var go = Child(root, "PanelLevel", false);
        var level = go.AddComponent<UIPanelLevel>();
        level._game_obj = go;
        level.panel_top = Child(go.transform, "Top").transform;
        // The TweenPosition on the top panel is added disabled, so it does nothing until it is
        // enabled.
        level.panel_top.gameObject.AddComponent<TweenPosition>().enabled = false;
        level.panel_top_move = Child(go.transform, "TopMove").transform;
        // TopMove is placed 200 units below the panel's origin.
        level.panel_top_move.localPosition = new Vector3(0, -200, 0);
        level.input_text = Label(level.panel_top, "LabelName");
        level.current_level = Label(level.panel_top, "LabelLevel");
        level.current_size = Label(level.panel_top, "LabelSize");
        Button(level.panel_top, "ButtonMiddle", level, "ShowMiddlePanle");
        // The hide button starts hidden.
        level.buttonhide = Button(go.transform, "ButtonHide", level, "HideMiddlePanel");
        level.buttonhide.SetActive(false);
        Button(go.transform, "ButtonClose", level, "ClosePanelLevel");

        level.scrollview = Child(go.transform, "ScrollView");
        var grid = Child(level.scrollview.transform, "Grid");
        grid.AddComponent<UICenterOnChild>();
        // Twenty-six level buttons are built, named Level1 to Level26.
        level.buttonlevel = new GameObject[26];
        for (int i = 0; i < level.buttonlevel.Length; i++)
        {
            var button = Child(grid.transform, "Level" + (i + 1));
            // The buttons are spaced 120 units apart along x, so Level1 sits at 0 and Level26 at
            // 3000.
            button.transform.localPosition = new Vector3(i * 120, 0, 0);
            Sprite(button.transform, "Sprite");
            // The label text is the 1-based index, so for i = 4 the object is "Level5" and its
            // label reads "5".
            var label = Label(button.transform, "Label", (i + 1).ToString());
            // The button carries its own unnamed UISprite in addition to its "Sprite" child.
            button.AddComponent<UISprite>();
            // The click passes this button's label to ButtonShowLevelInfo, which is how the
            // handler receives the level text.
            Wire(button.AddComponent<UIButton>().onClick, level, "ButtonShowLevelInfo", label);
            level.buttonlevel[i] = button;
        }
        return level;
    }

    static UIUpgrade BuildUpgradePanel(Transform root)
    {
        var go = Child(root, "PanelUpgrade", false);
        var up = go.AddComponent<UIUpgrade>();
        up._game_obj = go;
        // All three furniture reaction lists are set to zero-length arrays rather than left
        // unassigned.
        up._replaceFurniturereaction_bedroom = new ReactionCollection[0];
        up._replaceFurniturereaction_livingroom = new ReactionCollection[0];
        up._replaceFurniturereaction_kitchenroom = new ReactionCollection[0];
        // There are four unlock slots, Unlocked1 to Unlocked4, each hidden and holding an icon, a
        // scene sprite and a label.
        up.unlocked = new GameObject[4];
        for (int i = 0; i < up.unlocked.Length; i++)
        {
            up.unlocked[i] = Child(go.transform, "Unlocked" + (i + 1), false);
            Sprite(up.unlocked[i].transform, "SpriteIcon");
            Sprite(up.unlocked[i].transform, "ButtonScene");
            Label(up.unlocked[i].transform, "Label");
        }
        up.BGDown = Child(go.transform, "BGDown", false);
        up.BGDown.AddComponent<UI2DSprite>();
        // The level-up sound has its own source on the upgrade panel.
        up._audiosource = Source(go);
        up._audioclip = Clip("LevelUp");
        up._currentLevel = Label(go.transform, "LabelLevel");
        up._currentLevelReward = Label(go.transform, "LabelReward");
        up._currentlock = Label(go.transform, "LabelLock");
        Button(go.transform, "ButtonClose", up, "ButtonClose");
        return up;
    }

    static UIPanelLoadName BuildNamePanel(Transform root)
    {
        var go = Child(root, "PanelLoadName", false);
        var name = go.AddComponent<UIPanelLoadName>();
        name._game_obj = go;
        var field = Child(go.transform, "Input");
        var input = field.AddComponent<UIInput>();
        // With this chained assignment, the label the UIInput displays and the panel's input_text
        // are the same UILabel.
        input.label = name.input_text = Label(field.transform, "Label");
        // On submit, InputTextEnd is called with no arguments.
        Wire(input.onSubmit, name, "InputTextEnd");
        Button(go.transform, "ButtonSure", name, "SureName");
        return name;
    }

    // ---------- room UIs: each "Panel_Common" holds what the room shows over the HUD ----------
    static void BuildOutDoorUI(Transform root, PlayerAniController pet)
    {
        var go = Child(root, "UIOutDoor");
        var outdoor = go.AddComponent<UIOutDoor>();
        outdoor.playerSet = pet;
        // Panel_Common starts hidden, and its UIOutDoor component is left on an active object.
        var common = Child(go.transform, "Panel_Common", false).transform;
        // The five action buttons pass the strings "1" to "5" to ClickPlayerAni.
        for (int i = 1; i <= 5; i++) Button(common, "ButtonAction" + i, outdoor, "ClickPlayerAni", i.ToString());
        // Find works here only because the loop above has already created ButtonAction4, which
        // gets the ad icon and point children.
        var action4 = common.Find("ButtonAction4");
        outdoor.AdsIcon = Child(action4, "AdsIcon");
        outdoor.ButtonPoint = Child(action4, "Point");
        Button(common, "ButtonRate", outdoor, "ShowRatePanel");
        Button(common, "ButtonGames", outdoor, "SmallGames");
        // The more-game button passes the string "0" to ClickMoreApp.
        Button(common, "ButtonMoreGame", outdoor, "ClickMoreApp", "0");

        outdoor.RatePanel = Child(go.transform, "PanelRate", false);
        Button(outdoor.RatePanel.transform, "ButtonRate", outdoor, "Rate");
        Button(outdoor.RatePanel.transform, "ButtonShare", outdoor, "Share");
        Button(outdoor.RatePanel.transform, "ButtonClose", outdoor, "CloseRatePanel");
        outdoor.ExitPanel = Child(go.transform, "PanelExit", false);
        Button(outdoor.ExitPanel.transform, "ButtonExit", outdoor, "Exit");
        Button(outdoor.ExitPanel.transform, "ButtonCancel", outdoor, "HideExitPanel");

        // The ball button: locked until a finished rewarded video; then it resets the ball.
        outdoor.UnlockPanel = Child(go.transform, "PanelUnlock", false);
        // The ball button's handlers live on CanShowButton, and it shares the outdoor UI's unlock
        // panel so the watch and cancel buttons can reach it.
        var ball = Child(common, "Ball").AddComponent<CanShowButton>();
        ball.Button = Button(ball.transform, "ButtonBall", ball, "ClickButton");
        ball.ButtonPoint = Child(ball.Button.transform, "Point");
        ball.UpgradeLight = Child(ball.transform, "Light", false);
        ball.UnLockPanel = outdoor.UnlockPanel;
        Button(outdoor.UnlockPanel.transform, "ButtonWatch", ball, "WatchVideoAds");
        Button(outdoor.UnlockPanel.transform, "ButtonCancel", ball, "Cancel");
    }

    static void BuildLivingRoomUI(Transform root, PlayerAniController pet)
    {
        var go = Child(root, "UILivingRoom");
        var living = go.AddComponent<UILivingRoom>();
        living.playerSet = pet;
        // The living room gets the same five action buttons as the outdoor room, but no ball, exit
        // or unlock panels.
        var common = Child(go.transform, "Panel_Common", false).transform;
        for (int i = 1; i <= 5; i++) Button(common, "ButtonAction" + i, living, "ClickPlayerAni", i.ToString());
        Button(common, "ButtonRate", living, "ShowRatePanel");
    }

    static void BuildDressRoomUI(Transform root)
    {
        // The dress-up UI is only its component and a hidden Panel_Common.
        var go = Child(root, "UIDressUp");
        go.AddComponent<UIDressUp>();
        Child(go.transform, "Panel_Common", false);
    }

    // ---------- rooms: a camera root each, with the room's pet ----------
    static GameObject BuildOutDoor()
    {
        // The outdoor room is the only room root built active.
        var room = Room("OutDoorCamera", true);
        var ground = Child(room.transform, "Ground");
        ground.layer = LayerMask.NameToLayer("MoveLand");
        var box = ground.AddComponent<BoxCollider>();
        // With a center of -0.5 and a height of 1, the box spans y from -1 to 0, so its top face
        // is the ground plane. The size of 40 covers x and z from -20 to 20.
        box.center = new Vector3(0, -0.5f, 0);
        box.size = new Vector3(40, 1, 40);
        var circle = Child(room.transform, "ClickCircle").AddComponent<ParticleSystem>();
        var main = circle.main;
        // The tap marker is a one-shot particle system lasting 0.5 s that does not start on its
        // own.
        main.playOnAwake = false;
        main.loop = false;
        main.duration = 0.5f;
        var pet = Pet(room.transform, PlayerAniController.SceneType.OutDoor);
        // The ball starts hidden and has a Rigidbody with gravity turned off.
        pet.Ball = Child(room.transform, "Ball", false);
        pet.Ball.AddComponent<Rigidbody>().useGravity = false;
        // The tree walks the pet to the tapped ground point (the tree asset's part).
        pet.gameObject.AddComponent<NavMeshAgent>();
        pet.GetComponent<BehaviorTree>().tasks.Add(new WalkToTappedPoint());
        return room;
    }

    static GameObject BuildLivingRoom()
    {
        var room = Room("LivingRoomCamera", false);
        Pet(room.transform, PlayerAniController.SceneType.LivingRoom);
        return room;
    }

    static GameObject BuildKitchen()
    {
        var room = Room("KitchenCamera", false);
        Pet(room.transform, PlayerAniController.SceneType.KitchenRoom);
        return room;
    }

    // Two bedroom roots: UIHUD opens the second for the husky and the puppies, the first for the others.
    static GameObject BuildBedRoom(string name)
    {
        var room = Room(name, false);
        Pet(room.transform, PlayerAniController.SceneType.BedRoom);
        return room;
    }

    static GameObject BuildDressRoom()
    {
        var room = Room("DressCamera", false);
        // The dress room's pet uses the LivingRoom scene type, because no separate type is used
        // for it.
        Pet(room.transform, PlayerAniController.SceneType.LivingRoom);
        return room;
    }

    static GameObject BuildBathRoom()
    {
        var room = Room("BathCamera", false);
        Pet(room.transform, PlayerAniController.SceneType.BathRoom);
        return room;
    }

    static GameObject Room(string name, bool active)
    {
        var room = new GameObject(name);
        // The rig holds the camera's place: ShakeCamera puts the main camera at local zero.
        var rig = Child(room.transform, "CameraRig");
        // The rig sits 1 unit up and 10 units back from the room origin.
        rig.transform.localPosition = new Vector3(0, 1, -10);
        var camera = Child(rig.transform, "Camera");
        // Every room's camera has the MainCamera tag. With the other roots inactive, the open
        // room's camera is the only active camera carrying that tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The root is deactivated only after its children are built, and Child gives those
        // children their own active state independently.
        room.SetActive(active);
        return room;
    }

    // ---------- the pet: controller, talk-back machine, animator, voices, touch colliders, effects ----------
    public static PlayerAniController Pet(Transform room, PlayerAniController.SceneType scene)
    {
        // PlayerPos is an empty marker that sits beside the pet under the room root, not inside
        // the pet.
        var pos = Child(room, "PlayerPos").transform;
        var go = Child(room, "Player");
        var animator = go.AddComponent<Animator>();
        PetController(animator);
        // The pet has two sources: voice feeds the controller, and mic feeds the talk-back
        // machine.
        var voice = Source(go);
        var mic = Source(go);
        var repeat = go.AddComponent<RepeatStateMachine>();
        repeat.AudioSouceSet = mic;

        var tree = go.AddComponent<BehaviorTree>();
        // These variables are registered with default values, so the floats start at 0 and the
        // bools at false.
        tree.SetVariable("Strength", new SharedFloat());
        tree.SetVariable("Energy", new SharedFloat());
        tree.SetVariable("Happy", new SharedFloat());
        tree.SetVariable("IsCanMove", new SharedBool());
        tree.SetVariable("IsAction", new SharedBool());

        var pet = go.AddComponent<PlayerAniController>();
        // Every pet built here starts as the Bird type.
        pet.CurrentPlayerType = PlayerAniController.PlayerType.Bird;
        pet.CurrentScene = scene;
        pet.AudioSet = voice;
        pet.PlayerPos = pos;
        pet.TouchActions = new AudioClip[9];
        // Index 6 loads "Enter" in place of "Touch7". So i = 5 gives Touch6, i = 6 gives Enter, i
        // = 7 gives Touch8, and no Touch7 clip is ever loaded.
        for (int i = 0; i < pet.TouchActions.Length; i++) pet.TouchActions[i] = Clip(i == 6 ? "Enter" : "Touch" + (i + 1));
        pet.BigActions = new AudioClip[5];
        // The big action clips are Action1 to Action5, which line up with the five action states.
        for (int i = 0; i < pet.BigActions.Length; i++) pet.BigActions[i] = Clip("Action" + (i + 1));
        pet.BlendShapes = Child(go.transform, "Body").AddComponent<SkinnedMeshRenderer>();
        // The head collider is a sphere with a radius of 0.4 set in Part, 1.6 units up, and its
        // Transform doubles as HeadPos.
        pet.HeadPos = Part<SphereCollider>(go.transform, "Head", new Vector3(0, 1.6f, 0)).transform;
        Part<BoxCollider>(go.transform, "Belly", new Vector3(0, 0.8f, 0)).size = new Vector3(0.8f, 0.6f, 0.6f);
        // The feet colliders mirror each other at x = -0.3 and x = 0.3.
        Part<BoxCollider>(go.transform, "LeftFeet", new Vector3(-0.3f, 0.15f, 0)).size = new Vector3(0.25f, 0.3f, 0.3f);
        Part<BoxCollider>(go.transform, "RightFeet", new Vector3(0.3f, 0.15f, 0)).size = new Vector3(0.25f, 0.3f, 0.3f);
        // Both effect objects start hidden, and only the slide effect gets a ParticleSystem.
        pet.ClickHeadEffect = Child(go.transform, "ClickHeadEffect", false);
        pet.SlipBodyEffect = Child(go.transform, "SlipBodyEffect", false);
        pet.SlipBodyPar = pet.SlipBodyEffect.AddComponent<ParticleSystem>();
        var sound = go.AddComponent<PlayerSoundControl>();
        sound.PlayerControl = pet;
        sound.HeadStarAudio = Clip("HeadStar");
        return pet;
    }

    // The pet's controller asset: idle (with the level-up behaviour), entrance, touch, action, head, listen and speak states.
    /// <summary>The five big actions a pet's action buttons start: ActionType 1-5, back to Idle after 2 s.</summary>
    public static void ActionStates(Animator a)
    {
        a.AddState("Action", 0.1f);
        // This state is entered on the EnterAction trigger and has no named source state.
        a.AddTransition(null, "Action", "EnterAction");
        for (int i = 1; i <= 5; i++)
        {
            a.AddState("action" + i, 2f, "BigAction");
            // The ActionType value picks the state with the same number, so ActionType 3 leads to
            // action3.
            a.AddTransition("Action", "action" + i, "ActionType", i);
            a.AddTransition("action" + i, "Idle");
        }
    }

    static void PetController(Animator a)
    {
        // Idle carries an UpGradeBehavior instance.
        a.AddState("Idle", 2f, "Idle", ScriptableObject.CreateInstance<UpGradeBehavior>());
        // When EnterGame exits, the ExitEvent sends EnterSceneEnd to the pet.
        var enter = ScriptableObject.CreateInstance<ExitEvent>();
        enter.method = "EnterSceneEnd";
        a.AddState("EnterGame", 1f, "EnterGame", enter);
        a.AddTransition(null, "EnterGame", "EnterGame");
        a.AddTransition("EnterGame", "Idle");

        // TouchType runs from 1 to 8 in the order of this array, so 1 leads to touchHead, 5 to
        // turnLeft and 8 to touchBelly2.
        string[] touches = { "touchHead", "touchBelly", "touchFeet1", "touchFeet2", "turnLeft", "turnRight", "touchHead2", "touchBelly2" };
        a.AddState("Touch", 0.1f);
        a.AddTransition(null, "Touch", "EnterTouch");
        for (int i = 0; i < touches.Length; i++)
        {
            a.AddState(touches[i], 1f, "Touch");
            a.AddTransition("Touch", touches[i], "TouchType", i + 1);
            a.AddTransition(touches[i], "Idle");
        }

        ActionStates(a);

        a.AddState("ClickHead", 1f);
        a.AddTransition(null, "ClickHead", "Head");
        a.AddTransition("ClickHead", "Idle");
        a.AddTransition(null, "Idle", "EnterIdle");

        a.AddState("Listen", 1f, "Talk");
        a.AddState("Speak", 1f, "Talk");
        // Setting Listen enters Listen from Idle and clearing it returns to Idle. Speak can start
        // from Idle or from Listen, and clearing Speak returns to Idle.
        a.AddTransition("Idle", "Listen", "Listen", true);
        a.AddTransition("Listen", "Speak", "Speak", true);
        a.AddTransition("Listen", "Idle", "Listen", false);
        a.AddTransition("Idle", "Speak", "Speak", true);
        a.AddTransition("Speak", "Idle", "Speak", false);
    }

    /// <summary>An animation event at the end of a clip: the method is sent to the animator's object when its state ends.</summary>
    public class ExitEvent : StateMachineBehaviour
    {
        public string method;

        /// <summary>
        /// DontRequireReceiver means that if no component on the pet has the named method, the call
        /// does nothing instead of logging an error.
        /// </summary>
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
            => animator.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The outdoor tree's walk: while IsCanMove is set (a ground tap), the agent walks to the tapped point.</summary>
    public class WalkToTappedPoint : Action
    {
        public override TaskStatus OnUpdate()
        {
            var move = Owner.GetVariable("IsCanMove") as SharedBool;
            var agent = GetComponent<NavMeshAgent>();
            // Every branch returns Running, so the task never completes and keeps running each
            // tick.
            if (!move.Value) return TaskStatus.Running;
            agent.enabled = true;
            // The destination is reset every tick, so a new tap during a walk retargets the agent
            // at once.
            agent.destination = GetComponent<PlayerAniController>().ClickPoint;
            // Once the agent is within 0.1 of the point, the path is cleared and IsCanMove is
            // reset, so the task idles until the next tap.
            if (agent.remainingDistance < 0.1f)
            {
                agent.ResetPath();
                move.Value = false;
            }
            return TaskStatus.Running;
        }
    }

    // ---------- helpers ----------
    static T Part<T>(Transform pet, string name, Vector3 position) where T : Collider
    {
        var go = Child(pet, name);
        // The PlayerAni layer replaces the parent's layer that Child copied, which puts the touch
        // colliders on their own layer.
        go.layer = LayerMask.NameToLayer("PlayerAni");
        go.transform.localPosition = position;
        var collider = go.AddComponent<T>();
        // Only spheres get a radius here, and the callers size the boxes themselves.
        if (collider is SphereCollider sphere) sphere.radius = 0.4f;
        return collider;
    }

    static UISprite Sprite(Transform parent, string name)
    {
        var sprite = Child(parent, name).AddComponent<UISprite>();
        // The sprite name is the object's own name, just as with Button.
        sprite.spriteName = name;
        return sprite;
    }

    // A bar sprite with the fill tween the HUD drives (off until used).
    static UISprite Bar(Transform parent, string name)
    {
        var bar = Sprite(parent, name);
        // The fill tween is added disabled, so the bar shows its fill unchanged until the HUD
        // enables the tween.
        bar.gameObject.AddComponent<TweenFill>().enabled = false;
        return bar;
    }
}
