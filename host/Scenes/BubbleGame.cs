// The bubble shooter ("BubbleGame", as the picker's button names it): the board's controller, the hanging and rotating boards, the launcher, the labels and the in-level menus.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using MadLevelManager;
using static Kit;

/// <summary>
/// Builds the bubble shooter by hand: the piece prefabs are registered first, then the camera, the
/// controller with BubbleManager, the board marks, the two sub-boards, prefabs and art, and the
/// NGUI layer, each wired into the fields the game scripts read.
/// </summary>
static class BubbleGameScene
{
    [Scene("BubbleGame")]
    static void Build()
    {
        // Registered before any object is built, so every piece path is known before the scene's
        // scripts start.
        RegisterPrefabs();

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        var camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        // An orthographic size of half the screen height makes one world unit one pixel; a
        // 1280-pixel-tall screen gives size 640, so y runs from -640 to 640.
        camera.orthographicSize = Screen.height / 2f;
        // At z -10 the camera sits in front of everything placed at z 0.
        cam.transform.position = new Vector3(0, 0, -10);

        // BubbleGrid and BubbleManager share this tagged object, which the hanging board's control
        // field also points at.
        var controller = new GameObject("Controller") { tag = "BallController" };
        controller.AddComponent<BubbleGrid>();
        var bm = controller.AddComponent<BubbleManager>();

        // The board, the launcher and the marks the code reads positions from (world units are pixels).
        bm.ball_parent = Obj("ball_parent", Vector3.zero);
        bm.CreateParent = Obj("CreateParent", Vector3.zero);
        // The shot start, the port and the bullet's end mark all sit on one point, 250 pixels
        // below centre.
        bm.shoot_point = Obj("shoot_point", new Vector3(0, -250, 0));
        bm.ShootPort = Obj("ShootPort", new Vector3(0, -250, 0));
        bm.bullend = Obj("bullend", new Vector3(0, -250, 0));
        bm.bullbegin = Obj("bullbegin", new Vector3(-80, -290, 0));
        // The bullet path rises from bullbegin at (-80, -290) through (-40, -230) to the shoot
        // point, and path_back returns by (-40, -310), dipping below instead of rising.
        var path = bm.bullbegin.AddComponent<bullpath>();
        path.path = new[] { new Vector3(-80, -290, 0), new Vector3(-40, -230, 0), new Vector3(0, -250, 0) };
        path.path_back = new[] { new Vector3(0, -250, 0), new Vector3(-40, -310, 0), new Vector3(-80, -290, 0) };
        Obj("HugePopFire1", new Vector3(0, -250, 0));
        Obj("lineMesh", new Vector3(0, -250, 0));
        var launcher = Obj("Plane_animation", new Vector3(0, -300, 0)).AddComponent<Sprite_Animation>();
        bm.underPressTrans = Obj("underPressTrans", new Vector3(0, -200, 0)).transform;
        // Objects built with false start inactive; Obj applies that before returning them.
        bm.pressLine = Obj("pressLine", new Vector3(0, -200, 0), false);
        bm.TopParent = Obj("TopParent", new Vector3(0, 400, 0), false);
        bm.blueLine = Child(bm.pressLine, "blueLine");
        // Of the press line's two children, blueLine starts shown and redLine hidden.
        bm.redLine = Child(bm.pressLine, "redLine", false);
        bm.SavaAnimationEndPos = Obj("SavaAnimationEndPos", new Vector3(-250, 560, 0)).transform;
        bm.energyField = Obj("energyField", Vector3.zero, false);
        bm.monster_54 = Obj("monster_54", Vector3.zero, false);
        bm.fiveshooteffect = Obj("fiveshooteffect", new Vector3(0, -250, 0), false);
        bm.lightningControll = Obj("lightningControll", Vector3.zero, false);
        // Four fireworks 160 apart at y 300: x = -240, -80, 80, 240.
        for (int i = 1; i <= 4; i++) Obj("FireWork" + i, new Vector3(-240 + 160 * (i - 1), 300, 0));
        Obj("FireworkChani", new Vector3(-240, 500, 0));
        Obj("FireworkChani2", new Vector3(240, 500, 0));
        var pens = new List<PolygonCollider2D>();
        var trigPens = new List<BoxCollider2D>();
        // Five pens at y -400, 100 apart from x -200 to 200; each has a polygon collider and a
        // "trigPen" child with a box collider, kept in matching order.
        for (int i = 0; i < 5; i++)
        {
            var pen = Obj("pen" + (i + 1), new Vector3(-200 + 100 * i, -400, 0));
            pens.Add(pen.AddComponent<PolygonCollider2D>());
            trigPens.Add(Child(pen, "trigPen").AddComponent<BoxCollider2D>());
        }
        // List index i goes to the field numbered i+1, so pen1 is the leftmost pen at x -200.
        bm.pen1 = pens[0]; bm.pen2 = pens[1]; bm.pen3 = pens[2]; bm.pen4 = pens[3]; bm.pen5 = pens[4];
        bm.trigPen1 = trigPens[0]; bm.trigPen2 = trigPens[1]; bm.trigPen3 = trigPens[2]; bm.trigPen4 = trigPens[3]; bm.trigPen5 = trigPens[4];

        // The turning board of game types 4 and 7: the squares under "-Meshes", the bubbles under its "-Ball".
        var meshes = Obj("-Meshes", Vector3.zero);
        meshes.AddComponent<RoundedLevel>();
        Child(meshes, "-Ball");
        // The hanging board of add type 2 on CreateParent: its squares, its bubbles under "BallOfContain" and the two
        // side colliders that follow its width.
        var hanging = bm.CreateParent.AddComponent<CreateMesh>();
        bm.CreateParent.AddComponent<MoveBubbleGrid>();
        hanging.boxPrefab = BoxPrefab();
        // The hanging board reaches the controller object through this field.
        hanging.control = controller;
        hanging.BallOfContain = Child(bm.CreateParent, "BallOfContain");
        hanging.ColliderOne = Child(bm.CreateParent, "ColliderOne");
        hanging.ColliderOne.AddComponent<BoxCollider2D>();
        hanging.ColliderTwo = Child(bm.CreateParent, "ColliderTwo");
        hanging.ColliderTwo.AddComponent<BoxCollider2D>();
        hanging.SavaAnimationEndPos = bm.SavaAnimationEndPos;
        // Starts with an empty hinge list rather than null.
        hanging.hinges = new List<GameObject>();
        var monster = Obj("monsterAC", new Vector3(0, 450, 0));
        monster.AddComponent<Animator>();
        monster.AddComponent<MonsterAnimMashineController>();
        monster.AddComponent<BigMonsterAnimMashineController>();

        // Prefabs and art the inspector holds.
        bm.ball = Prefab("ball", go => { go.AddComponent<SpriteRenderer>(); go.AddComponent<Bubble>(); });
        bm.thePrefab = Prefab("square", go => go.tag = "Mesh");
        bm.LineQiu = Prefab("LineQiu", go => go.AddComponent<SpriteRenderer>());
        bm.tuowei = Prefab("tuowei", go => { });
        bm.baiquan = Prefab("baiquan", go => { });
        bm.PrefectPopPrefab = Prefab("PrefectPop", go => { });
        bm.winWhitePrefab = Prefab("winWhite", go => { });
        bm.AdsRewardBox = Prefab("AdsRewardBox", go => { });
        bm.RewardBubble = Prefab("RewardBubble", go => { });
        // The dogbone's TweenScale and TweenAlpha are added disabled, since an enabled NGUI tween
        // starts playing on its own.
        bm.SavaAnimation_dogbone = Prefab("dogbone", go => { go.AddComponent<TweenScale>().enabled = false; go.AddComponent<TweenAlpha>().enabled = false; });
        bm.SavaAnimation_dogbone2 = Prefab("dogbone2", go => { });
        bm.effect_ball_30 = Prefab("effect_ball_30", go => { });
        bm.effect_ball_98 = Prefab("effect_ball_98", go => { });
        // Thirty-one particle prefabs, effect1 to effect31, go into a zero-based array, so effectN
        // sits at index N-1.
        var effects = new GameObject[31];
        for (int i = 0; i < effects.Length; i++) effects[i] = Prefab("effect" + (i + 1), go => go.AddComponent<ParticleSystem>());
        // BubbleManager's public fields are filled by naming rule: a Sprite field "_bubble_3"
        // loads "Bubble/bubble_3", every AudioClip field loads the clip of its own name, and
        // "effect12" gets effects[11]. effect_ball_30 and effect_ball_98 fail the number parse and
        // keep the prefabs set above.
        foreach (var f in typeof(BubbleManager).GetFields())
        {
            if (f.FieldType == typeof(Sprite) && f.Name.StartsWith("_bubble_")) f.SetValue(bm, Art<Sprite>(f.Name.Substring(1)));
            if (f.FieldType == typeof(AudioClip)) f.SetValue(bm, Art<AudioClip>(f.Name));
            if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("effect") && int.TryParse(f.Name.Substring(6), out int n)) f.SetValue(bm, effects[n - 1]);
        }
        bm.sprite_qiu = new Sprite[9];
        // Sprites qiu_1 to qiu_9 fill indices 0 to 8.
        for (int i = 0; i < 9; i++) bm.sprite_qiu[i] = Art<Sprite>("qiu_" + (i + 1));
        // The three star images sit at y 600, 60 apart, and start hidden.
        bm.StarImageLeft = Obj("StarImageLeft", new Vector3(-60, 600, 0), false);
        bm.StarImageMiddle = Obj("StarImageMiddle", new Vector3(0, 600, 0), false);
        bm.StarImageRight = Obj("StarImageRight", new Vector3(60, 600, 0), false);
        // The fly-in stars are built from the three prefabs, each with its own mover script.
        var stars = Obj("starFlySet", Vector3.zero).AddComponent<starManager>();
        stars.starLeftMove = StarPrefab<starmoveLeft>("starLeftMove");
        stars.starMiddleMove = StarPrefab<starmoveMiddle>("starMiddleMove");
        stars.starRightMove = StarPrefab<starmoveRight>("starRightMove");
        bm.starFlySet = stars;

        // The NGUI layer: the score, shot and target labels, the boosters and the panels.
        var ui = new GameObject("UI Root");
        var main = Child(ui, "PanelMain");
        bm.levelScore = Label(main, "levelScore", "0");
        bm.ShootBallNumber = Label(main, "ShootBallNumber", "0");
        var goal = Child(main, "LevelTarget").AddComponent<target>();
        goal.targetLabel = Label(goal.gameObject, "Target");
        bm.p_change = Child(main, "Progress").AddComponent<ProgressChange>();
        bm.p_change.pao_slider = Child(main, "Slider").AddComponent<UISlider>();
        bm.reward_change = Child(main, "RewardProgress");
        // One UISprite serves as RewardProgress's progress bar and gets the "combo" sprite on the
        // next line.
        bm.reward_change.AddComponent<RewardProgress>().progress = bm.reward_change.AddComponent<UISprite>();
        bm.reward_change.GetComponent<UISprite>().spriteName = "combo";
        var targetCount = Child(main, "TargetCount");
        bm.n_change = targetCount.AddComponent<numChanged>();
        // The target count starts as "00/00".
        bm.n_change.score = Label(targetCount, "Score", "00/00").gameObject;
        var level = Child(main, "Level").AddComponent<ShowLevel>();
        level.stageNum = Label(level.gameObject, "StageNum");
        var models = Child(main, "Models").AddComponent<ModelShow>();
        // Both mode displays, Other and Time, start hidden.
        models.other_gamobj = Child(models.gameObject, "Other", false);
        models.time_gameobj = Child(models.gameObject, "Time", false);
        var clock = Child(models.time_gameobj, "Clock").AddComponent<TimeShowControl>();
        clock.text_num = Label(clock.gameObject, "TimeNum", "0");
        // Eight segments, Segment0 to Segment7, each a UISprite; setImagePosition holds eight zero
        // vectors to match.
        clock.image_list = new UISprite[8];
        clock.setImagePosition = new Vector3[8];
        for (int i = 0; i < 8; i++) clock.image_list[i] = Child(clock.gameObject, "Segment" + i).AddComponent<UISprite>();

        // MainLayerManager on the root runs the panels and reaches the board through bullemanage.
        var layer = ui.AddComponent<MainLayerManager>();
        layer.bullemanage = bm;
        layer.btn_click = Art<AudioClip>("btn_click");
        // Index 0 holds the on sprite and index 1 the off sprite, for both music and sound.
        layer.music_image = new[] { Art<Sprite>("music_on"), Art<Sprite>("music_off") };
        layer.sound_image = new[] { Art<Sprite>("sound_on"), Art<Sprite>("sound_off") };
        layer.playPauseAni = ui.AddComponent<Animation>();
        PlainButton(main, "ButtonPause", layer, "gamepause");
        // Exchange is built and then hidden until the game shows it.
        layer.Exchange = PlainButton(main, "Exchange", layer, "ExchangeBull");
        layer.Exchange.SetActive(false);
        layer.DaoJU = Child(main, "DaoJU", false);
        // The clean and colour booster buttons sit under the hidden DaoJU and also carry
        // Propsscript and a UILabel; BubbleManager reaches them through p_clean and p_clour.
        bm.p_clean = PlainButton(layer.DaoJU, "Image_clean", layer, "ExchangeShootBull_11").AddComponent<Propsscript>();
        bm.p_clean.gameObject.AddComponent<UILabel>();
        bm.p_clour = PlainButton(layer.DaoJU, "Image_clour", layer, "ExchangeShootBull_12").AddComponent<Propsscript>();
        bm.p_clour.gameObject.AddComponent<UILabel>();
        var finger = Child(ui, "PanelFinger", false);

        // Every panel from here on starts hidden, so clicking one of its buttons prints "no active
        // object" until the game shows the panel.
        layer.planbg = Child(ui, "PanelBG", false);
        layer.planpause = Child(ui, "PanelPause", false);
        PlainButton(layer.planpause, "Buttoncontinue", layer, "gamepausecontinue");
        PlainButton(layer.planpause, "Buttonset", layer, "gameset");
        PlainButton(layer.planpause, "Buttonagain", layer, "gamePauseAgain");
        PlainButton(layer.planpause, "Buttonexit", layer, "gameexit");
        layer.planquit = Child(ui, "PanelQuit", false);
        layer.quit_prompt = Child(layer.planquit, "quit_prompt", false);
        layer.quit_prompt2 = Child(layer.planquit, "quit_prompt2", false);
        PlainButton(layer.planquit, "Buttonyes", layer, "gameExitBack");
        PlainButton(layer.planquit, "Buttonno", layer, "gameexitcontinue");
        layer.planset = Child(ui, "PanelSet", false);
        PlainButton(layer.planset, "Buttonmusic", layer, "ToggleMusic");
        PlainButton(layer.planset, "Buttonsound", layer, "ToggleSound");
        PlainButton(layer.planset, "Buttonclose", layer, "gamesetcontinue");

        layer.planwin = Child(ui, "Panelwin", false);
        bm.WinLabelscore = Label(layer.planwin, "WinLabelscore");
        bm.RewardLabelNum = Label(layer.planwin, "RewardLabelNum");
        var winStars = layer.planwin.AddComponent<winStarEffect>();
        winStars.winStarLeft = Child(layer.planwin, "winStarLeft", false);
        winStars.winStarMiddle = Child(layer.planwin, "winStarMiddle", false);
        winStars.winStarRight = Child(layer.planwin, "winStarRight", false);
        // Each win star gets an Animation component.
        foreach (var star in new[] { winStars.winStarLeft, winStars.winStarMiddle, winStars.winStarRight }) star.AddComponent<Animation>();
        PlainButton(layer.planwin, "Buttonnext", layer, "gamenext");
        PlainButton(layer.planwin, "Buttonback", layer, "gameback");

        layer.planlose = Child(ui, "Panellose", false);
        PlainButton(layer.planlose, "Buttonagain", layer, "gameLoseAgain");
        PlainButton(layer.planlose, "ButtonReward", layer, "gameLoseReward");
        PlainButton(layer.planlose, "Buttonback", layer, "gameFaildBack");
        // Both lose texts start hidden, each holding a "TextEdit" label.
        bm.loseText1 = Child(layer.planlose, "loseText1", false);
        Label(bm.loseText1, "TextEdit");
        bm.loseText2 = Child(layer.planlose, "loseText2", false);
        Label(bm.loseText2, "TextEdit");

        layer.plan_bubble = Child(ui, "Panel_buy_bubble", false);
        // SetButton is hidden on its own, so when the panel opens only the buy and close buttons
        // are shown.
        PlainButton(layer.plan_bubble, "SetButton", layer, "BuyBubbleReward").SetActive(false);
        PlainButton(layer.plan_bubble, "Buttonbuy", layer, "Plan_buy_bubbles");
        PlainButton(layer.plan_bubble, "Buttonclose", layer, "cancelPlanBuy");
        layer.plan_time = Child(ui, "Panel_buy_time", false);
        PlainButton(layer.plan_time, "SetButton", layer, "BuyTimeReward").SetActive(false);
        PlainButton(layer.plan_time, "Buttonok", layer, "Plan_buy_times");
        PlainButton(layer.plan_time, "Buttonclose", layer, "cancelPlanBuy");
        layer.plan_clean = Child(ui, "PanelClean", false);
        PlainButton(layer.plan_clean, "Buttonbuy", layer, "Plan_buy_Clean");
        PlainButton(layer.plan_clean, "NagtiveButton", layer, "ClosePlanBuyClean");
        layer.plan_clour = Child(ui, "PanelClour", false);
        PlainButton(layer.plan_clour, "Buttonbuy", layer, "Plan_buy_clour");
        PlainButton(layer.plan_clour, "NagtiveButton", layer, "ClosePlanBuyClour");
        layer.plan_nolife = Child(ui, "PanelNoLife", false);
        PlainButton(layer.plan_nolife, "Buttonok", layer, "NoLifeOk");
        layer.plan_no_coin = Child(ui, "PanelNoCoin", false);
        // The "+3" popNum prefab is kept as its UILabel rather than as the object.
        bm.popNumPrefab = Prefab("popNum", go => go.AddComponent<UILabel>().text = "+3").GetComponent<UILabel>();
    }

    /// <summary>
    /// Creates a root object at a world position; active defaults to true.
    /// </summary>
    static GameObject Obj(string name, Vector3 position, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Loads from Resources under "Bubble/": Art&lt;Sprite&gt;("qiu_1") loads "Bubble/qiu_1".
    /// </summary>
    static T Art<T>(string name) where T : Object => Resources.Load<T>("Bubble/" + name);

    // A square of a sub-board, marked with its cell.
    static GameObject BoxPrefab()
    {
        // Tagged "box" and carrying MoveMode; each sub-board gets its own box prefab from this.
        return Prefab("box", go => { go.tag = "box"; go.AddComponent<MoveMode>(); });
    }

    // A star that flies from the score to its place on the bar.
    static GameObject StarPrefab<T>(string name) where T : MonoBehaviour
    {
        // The DOTweenPath gets one waypoint at y 600, the star images' height. myTween and parent
        // are set by reflection because T is only known as a MonoBehaviour; a T lacking either
        // field makes GetField return null, and SetValue then throws.
        return Prefab(name, go =>
        {
            var star = go.AddComponent<T>();
            var tween = go.AddComponent<DOTweenPath>();
            tween.wps.Add(new Vector3(0, 600, 0));
            typeof(T).GetField("myTween").SetValue(star, tween);
            typeof(T).GetField("parent").SetValue(star, go);
        });
    }

    // The board pieces the code loads by path: a bubble with its sprite, and the children the code looks up.
    static void RegisterPrefabs()
    {
        string[] pieces =
        {
            "PlaySpecial/ball_21_26", "PlaySpecial/ball_30", "PlaySpecial/ball_32", "PlaySpecial/ball_46", "PlaySpecial/ball_50",
            "PlaySpecial/ball_98", "AddOrReduce/ball_39", "AddOrReduce/ball_40", "MoveRotate/ball_rotate",
            "Monsters/Ball53", "Monsters/Ball54", "Monsters/Ball59", "Monsters/Ball60",
            "SaveAnimals/Ball_51", "SaveAnimals/Ball_55", "SaveAnimals/Ball_56",
            "PlaySpecial/LeftBounceBall", "PlaySpecial/RightBounceBall", "PlaySpecial/ball_74", "PlaySpecial/ball_77",
            "Scheme/ball_47", "Scheme/ball_206", "Scheme/ball_207", "Scheme/ball_208",
            "Windmill/ball_48", "Windmill/ball_201", "Windmill/ball_202", "Windmill/ball_203", "Windmill/ball_204", "Windmill/ball_205",
            "Laser/ball_91", "Laser/ball_92", "Laser/ball_93", "Laser/ball_94", "Laser/ball_95", "Laser/ball_96",
        };
        foreach (var path in pieces)
        {
            // Each path is registered with a function that builds the piece, named by the path's
            // last part: "Laser/ball_91" gives "ball_91", the name Fit switches on.
            Resources.Register(path, () =>
            {
                var go = new GameObject(System.IO.Path.GetFileName(path));
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<Bubble>();
                // Each piece gets the four children the scripts look up by name; only schemeLight
                // gets a SpriteRenderer.
                foreach (var child in new[] { "child", "child2", "schemeLight", "EnergyCon" })
                {
                    var c = new GameObject(child);
                    c.transform.SetParent(go.transform, false);
                    if (child == "schemeLight") c.AddComponent<SpriteRenderer>();
                }
                // Fit runs after the children exist, since the bounce and energy setups find
                // "child" and "EnergyCon" by name.
                Fit(go);
                return go;
            });
        }
        // A rotating sub-board of add type 1, placed at its marker cell; its bubbles go under "BallOfContain".
        Resources.Register("MoveRotate/MoveRotateParent", () =>
        {
            var go = new GameObject("MoveRotateParent");
            go.AddComponent<MoveBubbleGrid>();
            go.AddComponent<RoundedMoveLevel>();
            var board = go.AddComponent<MoveRotateControl>();
            // The rotating board has its own box prefab, separate from the hanging board's.
            board.boxPrefab = BoxPrefab();
            board.BallOfContain = Child(go, "BallOfContain");
            return go;
        });
        // The chain that hangs the add-type-2 board from a bubble of the main board.
        Resources.Register("PlaySpecial/HingeSet", () =>
        {
            var go = new GameObject("HingeSet");
            Child(go, "chainlast").AddComponent<HingeJoint2D>();
            return go;
        });
        Resources.Register("PlaySpecial/moveCloud", () =>
        {
            var go = new GameObject("moveCloud");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<cloudMoveControl>();
            return go;
        });
    }

    // The scripts the special pieces carry, with the parts their inspectors link.
    static void Fit(GameObject go)
    {
        // Pieces not named here keep only their bubble parts.
        switch (go.name)
        {
            case "ball_98":
            {
                // The bomb generator: a centre that turns a step per shot, with the up, left and right parts on it.
                var bomb = go.AddComponent<CreateBombControl>();
                bomb.Center = Child(go, "Center").transform;
                // The three parts sit 30 units from the centre, 120° apart: up at (0, 30) and left
                // and right at (±26, -15), since 30·cos 30° ≈ 26 and 30·sin 30° = 15.
                bomb.UP = Part(bomb.Center, "Up", new Vector3(0, 30, 0), out bomb.UpAni);
                bomb.Left = Part(bomb.Center, "Left", new Vector3(-26, -15, 0), out bomb.LeftAni);
                bomb.Right = Part(bomb.Center, "Right", new Vector3(26, -15, 0), out bomb.RightAni);
                break;
            }
            case "LeftBounceBall":
            case "RightBounceBall":
            {
                // The bounce wall: a plank along the piece from its cell to its partner's, turned with the piece.
                var wall = go.AddComponent<BoxCollider2D>();
                // With r = G.radius the plank is 4r long and 10 thick, offset r toward -x, so
                // along local x it covers -3r to r.
                wall.size = new Vector2(4 * G.radius, 10);
                wall.offset = new Vector2(-G.radius, 0);
                var bounce = go.AddComponent<BounceControl>();
                // Finding "child" works because RegisterPrefabs adds the children before calling
                // Fit.
                bounce.child = go.transform.Find("child").gameObject;
                bounce.bomb = Art<AudioClip>("bounce");
                break;
            }
            case "ball_74":
            case "ball_77":
            {
                // The energy track's catcher on its middle piece: a shot within Size is drawn to the centre, then along
                // the track to its top piece (up right for 74, up left for 77) and sent on past it.
                var energy = go.transform.Find("EnergyCon").gameObject.AddComponent<EnergyMoveControl>();
                energy.ForceEable = true;
                // Size 3r is the catch range around the centre.
                energy.Size = 3 * G.radius;
                energy.leftTrack = go.name == "ball_74";
                energy.moveCenter = energy.transform;
                energy.moveUp = Child(energy.gameObject, "moveUp").transform;
                // leftTrack is true for ball_74, so moveUp goes to (r, √3·r) and ball_77 mirrors
                // it to (-r, √3·r); both are 2r from the centre, e.g. r = 30 gives (30, 51.96).
                energy.moveUp.localPosition = new Vector3(energy.leftTrack ? G.radius : -G.radius, Mathf.Sqrt(3) * G.radius, 0);
                energy.sound = Art<AudioClip>("energy");
                break;
            }
        }
    }

    // A part of the bomb generator that opens and closes with its "ball_98_ani" clip.
    static Transform Part(Transform center, string name, Vector3 position, out Animation animation)
    {
        // The part goes under the centre at a local position, with an Animation whose default clip
        // is an empty 0.3-long "ball_98_ani", so playing by that name finds a clip.
        var part = Child(center.gameObject, name);
        part.transform.localPosition = position;
        animation = part.AddComponent<Animation>();
        var clip = new AnimationClip { name = "ball_98_ani", length = 0.3f };
        animation.AddClip(clip, clip.name);
        animation.clip = clip;
        return part.transform;
    }
}
