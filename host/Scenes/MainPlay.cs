// The pet's play in its home scene: toys and item buttons, path walks and flights, behaviour tasks, dragging, faces, sounds, camera shake.
// MainScene calls OutDoor and LivingRoom once each, after the room and its UI. Each pet app holds one kind of pet: the scene's
// own pet, or the kind named by MainPlay.Pet (tests) or the PET environment variable (Dog, Parrot, Cat, Unicorn, Dragon, HuskyDog, PuppyAndChick, Bird).
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Movement;
using CrazyMinnow.SALSA;
using DG.Tweening;
using EZCameraShake;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.AI;
using static Kit;
using Kind = PlayerAniController.PlayerType;

public static class MainPlay
{
    /// <summary>The pet app to build (null: the scene's own pet, or the PET environment variable).</summary>
    public static Kind? Pet;

    /// <summary>
    /// Pet wins over the environment. Otherwise PET is parsed by name, case-sensitively: "Dog" is
    /// chosen, but "dog", an unset variable or an unknown name gives null and keeps the scene's own
    /// pet. The property is computed again on every read.
    /// </summary>
    static Kind? Chosen => Pet ?? (Enum.TryParse(Environment.GetEnvironmentVariable("PET"), out Kind kind) ? kind : (Kind?)null);

    // ---------- outdoor: the yard's toys, the item and drag buttons, the entry walks and flights ----------
    public static void OutDoor(GameObject room, Transform ui)
    {
        // The room's pet, found even if inactive.
        var pet = room.GetComponentInChildren<PlayerAniController>(true);
        var common = ui.Find("UIOutDoor/Panel_Common");
        // Adopt runs before Common because it moves the room under the app object and sets the
        // kind that the switch below reads.
        if (Chosen != null) Adopt(room, pet, Chosen.Value);
        Common(room, pet, "CameraOut", true);
        // Kinds not listed here get only the common setup.
        switch (pet.CurrentPlayerType)
        {
            case Kind.Dog: DogYard(room, pet, ui, common); break;
            case Kind.Bird: Bird(pet); break;
            case Kind.Parrot: Parrot(pet, ui, common); break;
            case Kind.Cat: Cat(pet); break;
            case Kind.Unicorn: Unicorn(pet); break;
            case Kind.Dragon: Dragon(room, pet, ui, common); break;
            case Kind.HuskyDog: Husky(pet); break;
            case Kind.PuppyAndChick: Chick(pet); break;
        }
    }

    // ---------- living room: the props the actions show, the laser toy, the sulking walk ----------
    public static void LivingRoom(GameObject room, Transform ui)
    {
        var pet = room.GetComponentInChildren<PlayerAniController>(true);
        // The living room only takes the chosen kind; unlike the outdoor room, it is not moved.
        if (Chosen != null) pet.CurrentPlayerType = Chosen.Value;
        Common(room, pet, "CameraLiving", false);
        switch (pet.CurrentPlayerType)
        {
            // Cats get the laser toy, dogs get the sulk walk, and every other kind gets the props.
            case Kind.Cat: LaserToy(room, pet); break;
            case Kind.Dog: Sulk(pet); break;
            default: Props(room, pet); break;
        }
    }

    // A pet app holds its outdoor pet as "OutDoor/CameraOutDoor/Player/<pet>" (CanDragPlayer finds it there; DragonTornado and
    // ParrotEffect look beside it), with the yard far down the z axis, where the dog toys' fixed heights and depths lie.
    static void Adopt(GameObject room, PlayerAniController pet, Kind kind)
    {
        pet.CurrentPlayerType = kind;
        var app = new GameObject("OutDoor");
        // The room keeps its local position under the app. A room at local z 0 therefore ends up
        // at world z -85, inside the -100 to -80 band that the dog toys use.
        app.transform.position = new Vector3(0, 0, -85);
        room.transform.SetParent(app.transform, false);
        room.name = "CameraOutDoor";
        var holder = Child(room.transform, "Player");
        // With worldPositionStays false, the pet keeps its local offset, now relative to the new
        // holder.
        pet.transform.SetParent(holder.transform, false);
        // The pet's object takes the kind's name, such as "Parrot".
        pet.name = kind.ToString();
    }

    // Every pet: the camera shaker (the pet's shake events), blinking eyes, the face, the sulk spot and the mood sounds.
    static void Common(GameObject room, PlayerAniController pet, string cameraName, bool outdoor)
    {
        var camera = room.transform.Find("CameraRig/Camera");
        // The camera is renamed per room, CameraOut or CameraLiving, so the two rooms' cameras
        // have different names.
        camera.name = cameraName;
        camera.gameObject.AddComponent<CameraShaker>();
        pet.gameObject.AddComponent<ShakeCamera>().IsOut = outdoor;

        var eye = pet.gameObject.AddComponent<RandomEye>();
        eye.BlendShapes = pet.BlendShapes;
        pet.EyeSet = eye;
        // Cats use the texture face (PlayerExpressCat). Every other kind gets the 3D eyes, the
        // expression control and the blend-shape expression.
        if (pet.CurrentPlayerType == Kind.Cat)
        {
            var face = pet.gameObject.AddComponent<PlayerExpressCat>();
            face.SkinRender = pet.BlendShapes;
            face.PlayerControl = pet;
            face.AutoInit = true;
        }
        else
        {
            var eyes = pet.gameObject.AddComponent<RandomEyes3D>();
            var face = pet.gameObject.AddComponent<PlayerExpressControl>();
            face.randomEyes3D = eyes;
            face.PlayerControl = pet;
            face.AutoInit = true;
            var blend = pet.gameObject.AddComponent<PlayerExpression>();
            blend.playerControl = pet;
            blend.PlayerAni = pet.GetComponent<Animator>();
            blend.MeshRender = pet.BlendShapes;
            // The two arrays are parallel, with three expressions each: times 0.5, 0.5 and 1, with
            // strengths 100, 80 and 100.
            blend.expressTime = new[] { 0.5f, 0.5f, 1f };
            blend.expressPersent = new[] { 100f, 80f, 100f };
        }

        var sound = pet.GetComponent<PlayerSoundControl>();
        sound.MoveTarget = Child(room.transform, "SulkPos").transform;
        // The sulk spot is set once in world space, 3 units to the side and 2 along z from the
        // pet's home; moving the pet later does not move it.
        sound.MoveTarget.position = pet.PlayerPos.position + new Vector3(3, 0, 2);
        sound.SlipAudio = Clip("Slip");
        sound.UnHappyAudio = Clip("UnHappy");
        sound.HungryAudio = Clip("Hungry");
        sound.SleepyAudio = Clip("Sleepy");
        sound.ClickHeadAudio = Clip("ClickHead");
        sound.HeadAudio1 = Clip("Head1");
        sound.HeadAudio2 = Clip("Head2");
        sound.MoveAudio = Clip("Move");
        sound.MoveEndAudio = Clip("MoveEnd");
        sound.BounceAudio = Clip("Bounce");
        sound.Action2Audio = Clip("Action2Voice");

        // The sulk and the moves the tasks and toys play (the controller asset's part).
        var animator = pet.GetComponent<Animator>();
        // The sulk state has a length of 2 and returns to Idle. Every room's pet gets it, whatever
        // its kind.
        animator.AddState("UnHappy", 2f);
        animator.AddTransition(null, "UnHappy", "UnHappy");
        animator.AddTransition("UnHappy", "Idle");
        // Only pet apps, where a kind was chosen, get the idle variants; the scene's own pet
        // returns here.
        if (Chosen == null) return;
        // A pet app's idle goes through its variants' sub-machine, which picks the next idle type.
        var idles = ScriptableObject.CreateInstance<RandomBehavior>();
        // The behaviour is given a range of 3, and IdleVariant and Idle lead into each other.
        idles.Range = 3;
        animator.AddState("IdleVariant", 0.5f, "Idle", idles);
        animator.AddTransition("Idle", "IdleVariant");
        animator.AddTransition("IdleVariant", "Idle");
    }

    // ---------- the dog: frisbee, bone, tornado, ball volley, lightning; the item buttons' progress bar; dragging ----------
    static void DogYard(GameObject room, PlayerAniController pet, Transform ui, Transform common)
    {
        var yard = room.transform;
        var dog = pet.gameObject;
        var head = pet.HeadPos;
        // MoveItemDog is the hub that the five toys and the drag set are handed to. Each toy below
        // also gets the pet and its home point.
        var toys = dog.AddComponent<MoveItemDog>();
        toys.playerControl = pet;

        // 1: the frisbee, thrown from in front of the dog towards the camera.
        var frisbeeGo = Child(yard, "FrisBee", false);
        var frisbee = frisbeeGo.AddComponent<FrisBeeMove>();
        frisbee.FrisBeeAni = frisbeeGo.AddComponent<Animator>();
        frisbee.FrisBeeRigid = frisbeeGo.AddComponent<Rigidbody>();
        // A heavy frisbee (mass 20) with light drag, launched by an upward force of 60.
        frisbee.FrisBeeRigid.mass = 20;
        frisbee.FrisBeeRigid.drag = 0.5f;
        // FrisBeePos is a local offset from the home point: 2.2 up and 1.5 toward -z.
        frisbee.FrisBeePos = pet.PlayerPos.localPosition + new Vector3(0, 2.2f, -1.5f);
        frisbee.FrisBeeForce = new Vector3(0, 60, 0);
        frisbeeGo.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.1f, 0.5f);
        var fetch = dog.AddComponent<MoveItemFrisBee>();
        fetch.Player = pet.transform;
        fetch.PlayerPos = pet.PlayerPos;
        fetch.FrisBee = frisbeeGo.transform;
        fetch.MouthFrisBee = Child(head, "MouthFrisBee", false);
        fetch.DogAudio = Clip("Bark");
        fetch.DogAudio2 = Clip("Bark2");
        fetch.MoveStartAudio = Clip("Throw");
        toys.FrisBeeControl = fetch;

        // 2: the bone, tossed to the dog along one of two paths; eaten, or carried and thrown away.
        Vector3 home = pet.PlayerPos.position;
        var bone = dog.AddComponent<MoveItemBone>();
        bone.Player = pet.transform;
        bone.PlayerPos = pet.PlayerPos;
        bone.Bone = Child(yard, "Bone", false).transform;
        bone.BonePos = Child(yard, "BonePos").transform;
        bone.BonePos.localPosition = pet.PlayerPos.localPosition + new Vector3(3, 4, 0);
        bone.MouseBone = Child(head, "MouthBone", false);
        // Each path runs from high beside the dog down to its end. The first ends at (0, 1.3,
        // -0.4) from home, about mouth height in front of the dog; the other two end just above
        // the ground at y 0.1.
        bone.Path = Path(yard, "BonePath", home + new Vector3(2, 3, 0), home + new Vector3(1, 2, 0), home + new Vector3(0, 1.3f, -0.4f));
        bone.Path2 = Path(yard, "BonePath2", home + new Vector3(-1, 2, -1), home + new Vector3(-3, 1, -2), home + new Vector3(-4, 0.1f, -2));
        bone.Path3 = Path(yard, "BonePath3", home + new Vector3(2, 2, -1), home + new Vector3(0.5f, 0.5f, -0.8f), home + new Vector3(0, 0.1f, -0.8f));
        bone.DogAudio = Clip("Chew");
        bone.DogAudio2 = Clip("Chew2");
        toys.BoneControl = bone;

        // 3: the tornado, steered by taps on the ground; the dog keeps to the yard's area.
        var tornado = dog.AddComponent<MoveItemTornado>();
        tornado.Player = pet.transform;
        tornado.PlayerPos = pet.PlayerPos;
        tornado.Tornado = Child(yard, "Tornado", false).transform;
        // As with the frisbee, the tornado's start is a local offset: 6 to the side and 8 along z
        // from home.
        tornado.TornadoPos = pet.PlayerPos.localPosition + new Vector3(6, 0, 8);
        // The tornado keeps the dog between world z -100 and -80, the band the -85 app offset puts
        // around the yard.
        tornado.minZ = -100;
        tornado.maxZ = -80;
        tornado.DogAudio = Clip("Happy");
        tornado.DogAudio2 = Clip("Whine");
        tornado.DogAudio3 = Clip("Growl");
        toys.TornadoControl = tornado;

        // 4: the ball volley, seen through its own camera; the ball comes back to the near side (z -76..-72) to be hit again.
        var ball = dog.AddComponent<MoveItemBall>();
        ball.Player = pet.transform;
        ball.PlayerPos = pet.PlayerPos;
        var ballGo = Child(yard, "VolleyBall", false);
        ballGo.layer = LayerMask.NameToLayer("Player");
        ballGo.tag = "ball";
        ballGo.AddComponent<SphereCollider>().radius = 0.5f;
        ball.Ball = ballGo.transform;
        var spin = Child(ballGo.transform, "Mesh").AddComponent<TweenRotation>();
        spin.to = new Vector3(0, 0, 360);
        spin.enabled = false;
        ball.BallRotate = spin;
        ball.BallPos = Child(yard, "BallPos").transform;
        // The ball's rest point and its ground circle share world z -73, the near side named
        // above; the circle sits 0.05 above the ground.
        ball.BallPos.position = new Vector3(0, 1, -73);
        ball.BallEndPos = Child(yard, "BallEndPos").transform;
        ball.BallEndPos.position = home + new Vector3(0, 1, 0);
        ball.OffetX = 1;
        ball.Circle = Child(yard, "Circle", false);
        ball.Circle.transform.position = new Vector3(0, 0.05f, -73);
        ball.CircleRender = ball.Circle.AddComponent<MeshRenderer>();
        ball.Color1 = Color.green;
        // The circle's three colours are green, yellow (1, 0.92, 0.016) and red.
        ball.Color2 = new Color(1, 0.92f, 0.016f);
        ball.Color3 = Color.red;
        ball.TargetCameraPos = Child(yard, "BallCameraPos").transform;
        ball.TargetCameraPos.position = new Vector3(0, 4, -62);
        // The ball camera stands at z -62, 4 units up, turned 180 degrees to face -z and tilted 10
        // degrees down. It looks back over the ball spot toward the dog.
        ball.TargetCameraPos.rotation = Quaternion.Euler(10, 180, 0);
        ball.TargetCamera = Child(yard, "BallCamera", false).AddComponent<Camera>();
        ball.BounceAudio = Clip("Bounce");
        ball.DogAudio1 = Clip("Bark");
        ball.DogAudio2 = Clip("Happy");
        toys.BallControl = ball;

        // 5: lightning bolts dropped near the dog.
        var lighting = dog.AddComponent<MoveItemLighting>();
        lighting.Player = pet.transform;
        lighting.PlayerPos = pet.PlayerPos;
        lighting.Lighting = Prefab("Lighting");
        lighting.LightingEffect = Prefab("LightingEffect");
        lighting.EffectParent = Child(yard, "Effects").transform;
        // Lightning uses the same z band, -100 to -80, as the tornado.
        lighting.minZ = -100;
        lighting.maxZ = -80;
        lighting.DogAudio = Clip("Yelp");
        lighting.DogAudio2 = Clip("Bark2");
        lighting.LightingAudio1 = Clip("Thunder");
        lighting.LightingAudio2 = Clip("Strike");
        toys.LightingControl = lighting;

        // Dragging the dog: it follows the pointer once the drag button is unlocked and held.
        var select = Child(yard, "SelectParticle", false);
        select.AddComponent<DragParticleFollow>().Player = pet.transform;
        var drag = dog.AddComponent<DragPlayerAni>();
        drag.Player = pet.transform;
        drag.PlayerAni = dog.GetComponent<Animator>();
        drag.PlayerControl = pet;
        drag.SelectParticle = select;
        // The drag is bounded to x -6 to 6 and z -100 to -75, reaching further toward the camera
        // than the toys' band. It starts disabled and is handed to CanDragPlayer as DragPlayerSet.
        drag.MinX = -6;
        drag.MaxX = 6;
        drag.MinZ = -100;
        drag.MaxZ = -75;
        drag.enabled = false;

        // A separate orthographic camera under a new UI root.
        var uiCamera = Child(new GameObject("UI Root(Player State)").transform, "Camera").AddComponent<Camera>();
        uiCamera.orthographic = true;
        var outdoor = ui.Find("UIOutDoor").GetComponent<UIOutDoor>();
        var set = Child(common, "Drag").AddComponent<CanDragPlayer>();
        set.DragPlayerSet = drag;
        set.Button = Button(set.transform, "ButtonDrag", set, "ClickButton");
        set.ButtonPoint = Child(set.Button.transform, "Point", false);
        set.UpgradeLight = Child(set.transform, "Light", false);
        set.AdsIcon = outdoor.AdsIcon;
        set.TouchGuide = Child(set.transform, "TouchGuide", false);
        set.Progress = Child(set.transform, "Progress", false).AddComponent<UIProgressBar>();
        set.UnLockPanel = Child(ui.Find("UIOutDoor"), "PanelUnlockDrag", false);
        Button(set.UnLockPanel.transform, "ButtonWatch", set, "WatchVideoAds");
        Button(set.UnLockPanel.transform, "ButtonCancel", set, "Cancel");
        var buttons = new List<GameObject>();
        // Six action buttons: ButtonAction1 to ButtonAction5, plus Ball. If any of them is absent,
        // Find returns null and reading gameObject throws.
        for (int i = 1; i <= 5; i++) buttons.Add(common.Find("ButtonAction" + i).gameObject);
        buttons.Add(common.Find("Ball").gameObject);
        set.ActionButtons = buttons.ToArray();
        toys.DragSet = set;

        // The dog's tree: when its ball is out, it chases it and punches it (the tree asset's part, the ball bound as "Ball").
        var tree = pet.GetComponent<BehaviorTree>();
        // pet.Ball must already be set, because its transform is read here. The tree holds it
        // under the name Ball.
        tree.SetVariable("Ball", new SharedTransform { Value = pet.Ball.transform });
        // The asset's tasks are cleared first, so the dog's tree holds only the gate and the seek.
        // Seek2 binds the same variable by name and stops within 1 unit.
        tree.tasks.Clear();
        tree.tasks.Add(new BallIsOut());
        tree.tasks.Add(new Seek2 { targetTransform = new SharedTransform { Name = "Ball" }, arriveDistance = 1f });
        tree.restartWhenComplete = true;
        var animator = dog.GetComponent<Animator>();
        // PunchR is added under BigAction and returns to Idle.
        animator.AddState("PunchR", 1f, "BigAction");
        animator.AddTransition(null, "PunchR", "PunchR");
        animator.AddTransition("PunchR", "Idle");
    }

    /// <summary>The dog tree's gate: its ball is out in the yard.</summary>
    public class BallIsOut : Conditional
    {
        public override TaskStatus OnUpdate()
        {
            var ball = GetComponent<PlayerAniController>().Ball;
            // A null ball fails the gate, and so does a ball hidden by itself or by any parent,
            // because activeInHierarchy is false in either case.
            return ball != null && ball.activeInHierarchy ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    // ---------- birds: the entry flight, the action-2 flight, touch sounds per body part ----------
    static void Bird(PlayerAniController pet)
    {
        // home is a world position copy. The paths are made under the pet's holder.
        Vector3 home = pet.PlayerPos.position;
        var prologue = pet.gameObject.AddComponent<MoveBirdPrologue>();
        prologue.playerControl = pet;
        // The entry path ends at home, so the flight lands on the home point, taking 1.5.
        prologue.Path = Path(pet.transform.parent, "ProloguePath", home + new Vector3(-4, 3, 4), home + new Vector3(-1, 1.5f, 1), home);
        prologue.MoveTime = 1.5f;
        var flight = pet.gameObject.AddComponent<MoveBird>();
        flight.playerControl = pet;
        // The action flight circles 2 units above home through 8 points; as Circle builds it, the
        // loop ends at that raised point.
        flight.Path = Path(pet.transform.parent, "FlightPath", Circle(home + new Vector3(0, 2, 0), 2.5f, 8));
        flight.MoveTime = 4;
        TouchSounds(pet);
    }

    static void TouchSounds(PlayerAniController pet)
    {
        var touch = pet.gameObject.AddComponent<TouchSoundControl>();
        touch.playerControl = pet;
        touch.playerSound = pet.GetComponent<PlayerSoundControl>();
        // Clips are named with 1-based suffixes, e.g. HeadTouch1 to HeadTouch3 and LeftFootTouch1
        // to LeftFootTouch2.
        touch.HeadSound = Clips("HeadTouch", 3);
        touch.BellySound = Clips("BellyTouch", 3);
        touch.LeftFeetSound = Clips("LeftFootTouch", 2);
        touch.RightFeetSound = Clips("RightFootTouch", 2);
    }

    // ---------- the parrot: four flights on actions 1-4, the entry flight, and the unlockable magic effect ----------
    static void Parrot(PlayerAniController pet, Transform ui, Transform common)
    {
        Vector3 home = pet.PlayerPos.position;
        var holder = pet.transform.parent;
        var prologue = pet.gameObject.AddComponent<MoveBirdPrologue>();
        prologue.playerControl = pet;
        prologue.Path = Path(holder, "ProloguePath", home + new Vector3(-4, 3, 4), home + new Vector3(-1, 1.5f, 1), home);
        prologue.MoveTime = 1.5f;

        // The four flights are tied to actions 1 to 4 by CurrentAniType. Each gets its own circle:
        // at heights 2, 3, 2.5 and 1 above home, with 32, 32, 48 and 32 points.
        var one = pet.gameObject.AddComponent<MoveParrotOne>();
        one.playerControl = pet;
        one.CurrentAniType = 1;
        one.Path = Path(holder, "FlightOne", Circle(home + new Vector3(0, 2, 0), 3, 32));
        // The lightning and its hit effect sit under the holder, beside the pet, not on it.
        one.Effect = Child(holder, "Lightning", false);
        one.EffectCollision = Child(holder, "LightningHit", false);
        one.LightningLoop = Clip("LightningLoop");
        one.LightningImpact = Clip("LightningImpact");
        one.MoveAudio1 = Clip("Flap1");
        one.MoveAudio2 = Clip("Flap2");
        one.MoveAudio3 = Clip("Flap3");
        var two = pet.gameObject.AddComponent<MoveParrotTwo>();
        two.playerControl = pet;
        two.CurrentAniType = 2;
        two.Path = Path(holder, "FlightTwo", Circle(home + new Vector3(0, 3, 0), 3, 32));
        two.CircleOne = Child(holder, "CircleOne", false);
        two.CircleTwo = Child(holder, "CircleTwo", false);
        two.MoveAudio = Clip("Circle1");
        two.MoveAudio2 = Clip("Circle2");
        var three = pet.gameObject.AddComponent<MoveParrotThree>();
        three.playerControl = pet;
        three.CurrentAniType = 3;
        three.Path = Path(holder, "FlightThree", Circle(home + new Vector3(0, 2.5f, 0), 3, 48));
        three.Tornado = Child(holder, "Whirl", false);
        // The trails are children of the pet itself, so they follow its flight.
        three.LeftTrail = Child(pet.transform, "LeftTrail", false);
        three.RightTrail = Child(pet.transform, "RightTrail", false);
        three.MoveAudio = Clip("Glide");
        var four = pet.gameObject.AddComponent<MoveParrotFour>();
        four.playerControl = pet;
        four.CurrentAniType = 4;
        four.Path = Path(holder, "FlightFour", Circle(home + new Vector3(0, 1, 0), 3, 32));
        four.MoveAudio1 = Clip("Flap1");
        four.MoveAudio2 = Clip("Land");
        four.MoveAudio3 = Clip("Walk");
        TouchSounds(pet);

        // The magic effect: the cracked ground beside the parrot, behind a rewarded-video unlock.
        Child(holder, "CrackedGround", false);
        // The script finds the pet as the scene wakes; its button shows with the room's panel.
        var effect = Child(ui.Find("UIOutDoor"), "Magic").AddComponent<ParrotEffect>();
        // The magic button goes on the room's common panel and calls the effect's ClickButton.
        // UnlockPanel wires the watch and cancel buttons to the same effect.
        effect.Button = Button(common, "ButtonMagic", effect, "ClickButton");
        effect.ButtonPoint = Child(effect.Button.transform, "Point", false);
        effect.UpgradeLight = Child(effect.transform, "Light", false);
        effect.UnLockPanel = UnlockPanel(ui, "PanelUnlockMagic", effect);
        effect.HitAudio = Clip("Hit");
        effect.GasAudio = Clip("Gas");
        effect.ExplosionAudio = Clip("Explosion");
    }

    // ---------- the cat: the entry walk, the action-3 walk, texture faces, and the long-press ragdoll drag ----------
    static void Cat(PlayerAniController pet)
    {
        Vector3 home = pet.PlayerPos.position;
        var holder = pet.transform.parent;
        var prologue = pet.gameObject.AddComponent<MoveCatPrologue>();
        prologue.playerControl = pet;
        // The cat's paths keep y 0, on the ground; the entry walk ends at home after 2.
        prologue.Path = Path(holder, "ProloguePath", home + new Vector3(-5, 0, 3), home + new Vector3(-2, 0, 1), home);
        prologue.MoveTime = 2;
        // The prologue takes the PlayerExpressCat that Common added for cats, so Common must run
        // first.
        prologue.CatExpressSet = pet.GetComponent<PlayerExpressCat>();
        var walk = pet.gameObject.AddComponent<MoveCatThree>();
        walk.playerControl = pet;
        walk.CurrentAniType = 3;
        // The action-3 walk passes four points around the home and ends at home, taking 4.
        walk.Path = Path(holder, "WalkPath", home + new Vector3(2, 0, 2), home + new Vector3(0, 0, 4), home + new Vector3(-2, 0, 2), home);
        walk.MoveTime = 4;

        // The ragdoll: each body part is a PuppetMaster muscle on the "Puppet" layer; PlayerIK is the ragdoll's root.
        pet.gameObject.AddComponent<PlayerIK>().PlayerControl = pet;
        var puppetMaster = pet.gameObject.AddComponent<PuppetMaster>();
        var puppet = pet.gameObject.AddComponent<BehaviourPuppet>();
        puppetMaster.behaviours = new BehaviourBase[] { puppet };
        // With a mapping weight of 0, the ragdoll is not blended onto the animated pose. The
        // single Spine muscle is kinematic.
        puppetMaster.mappingWeight = 0;
        var muscle = Child(pet.transform, "Spine");
        muscle.layer = LayerMask.NameToLayer("Puppet");
        muscle.transform.localPosition = new Vector3(0, 0.6f, 0.5f);
        muscle.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.4f, 0.5f);
        var body = muscle.AddComponent<Rigidbody>();
        body.isKinematic = true;
        muscle.AddComponent<MuscleCollisionBroadcaster>().puppetMaster = puppetMaster;
        muscle.AddComponent<JointBreakBroadcaster>().puppetMaster = puppetMaster;
        // The drag object and its move target are made in the room (the holder's parent), not
        // under the pet. The drag keeps the same x -6 to 6 and z -100 to -75 bounds as the dog's.
        var drag = Child(holder.parent, "DragCat").AddComponent<DragPlayer>();
        drag.MoveTarget = Child(holder.parent, "MoveTarget").transform;
        drag.MoveTarget.gameObject.AddComponent<ConfigurableJoint>();
        drag.MinX = -6;
        drag.MaxX = 6;
        drag.MinZ = -100;
        drag.MaxZ = -75;
        drag.CatSound = Clip("Meow");
    }

    // ---------- the unicorn: the entry walk from its start point, then the tree ----------
    static void Unicorn(PlayerAniController pet)
    {
        Vector3 home = pet.PlayerPos.position;
        var prologue = pet.gameObject.AddComponent<MoveUnicornPrologue>();
        prologue.playerControl = pet;
        // StartPos is local to the holder, 6 to one side and 6 along z, while the entry path is in
        // world space and ends at home.
        prologue.StartPos = Child(pet.transform.parent, "StartPos").transform;
        prologue.StartPos.localPosition = new Vector3(-6, 0, 6);
        prologue.Path = Path(pet.transform.parent, "ProloguePath", home + new Vector3(-3, 0, 3), home);
        prologue.MoveTime = 2;
        // Prologue has a length of 2, can be entered from any state, and returns to Idle.
        pet.GetComponent<Animator>().AddState("Prologue", 2f);
        pet.GetComponent<Animator>().AddTransition(null, "Prologue", "Prologue", true);
        pet.GetComponent<Animator>().AddTransition("Prologue", "Idle", "Prologue", false);
    }

    // ---------- the dragon: the unlockable tornado flight, idle thunder and fire ----------
    static void Dragon(GameObject room, PlayerAniController pet, Transform ui, Transform common)
    {
        var tornado = Child(room.transform, "Tornado").AddComponent<ParticleSystem>();
        var main = tornado.main;
        // main is a module struct, but its setters write through to the particle system, so these
        // settings take effect; the tornado is a single 8 second burst.
        main.playOnAwake = false;
        main.loop = false;
        main.duration = 8;
        var button = Child(ui.Find("UIOutDoor"), "DragonTornado").AddComponent<DragonTornado>();
        button.Button = Button(common, "ButtonTornado", button, "ClickButton");
        button.ButtonPoint = Child(button.Button.transform, "Point", false);
        button.UpgradeLight = Child(button.transform, "Light", false);
        // The button's unlock uses the same rewarded-video panel helper as the parrot's magic.
        button.UnLockPanel = UnlockPanel(ui, "PanelUnlockTornado", button);

        var idle = pet.gameObject.AddComponent<DragonIdleEffect>();
        idle.PlayerControl = pet;
        idle.ThunderEffect = Child(pet.transform, "Thunder").AddComponent<ParticleSystem>();
        var thunder = idle.ThunderEffect.main;
        thunder.playOnAwake = false;
        thunder.loop = false;
        idle.FirePos = Child(pet.transform, "FirePos").transform;
        // The fire point is 1.5 up and 0.8 in front of the dragon's root.
        idle.FirePos.localPosition = new Vector3(0, 1.5f, 0.8f);
        using (Engine.AssetScope())
        {
            idle.FireBall = new GameObject("FireBall");
            // The fire ball has a rigidbody without gravity, so gravity does not pull it down.
            idle.FireBall.AddComponent<Rigidbody>().useGravity = false;
        }
        idle.ThunderClip = Clip("Thunder");
        idle.FireClip = Clip("Fire");
        var shapes = pet.gameObject.AddComponent<EditDragoBlendShapes>();
        shapes.BlendShapes = pet.BlendShapes;
        // Three blend-shape weights, all starting at 0.
        shapes.blendShapes = new float[3];
    }

    // ---------- two-pet apps: the husky with a puppy, the puppy with a chick ----------
    static void Husky(PlayerAniController pet)
    {
        // The puppy's own entrance ends with its tree starting (the clip's event).
        var puppy = Child(pet.transform.parent, "Puppy_Model2");
        // The puppy is a separate model under the holder, beside the husky, with its own animator,
        // agent, sound and tree.
        var animator = puppy.AddComponent<Animator>();
        var enter = ScriptableObject.CreateInstance<MainScene.ExitEvent>();
        enter.method = "EnterSceneEnd";
        animator.AddState("EnterGame", 1f, "EnterGame", enter);
        animator.AddState("Idle", 2f, "Idle");
        // EnterGame leads to Idle, and the exit event named EnterSceneEnd is attached to the
        // EnterGame state.
        animator.AddTransition("EnterGame", "Idle");
        animator.AddState("UnHappy", 2f);
        animator.AddTransition(null, "UnHappy", "UnHappy");
        animator.AddTransition("UnHappy", "Idle");
        puppy.AddComponent<NavMeshAgent>();
        var sound = puppy.AddComponent<PlayerSoundControl>();
        // The puppy's sound control points at the husky's controller. Its sulk spot is at local
        // (-3, 0, 3) in the holder.
        sound.PlayerControl = pet;
        sound.MoveTarget = Child(pet.transform.parent, "PuppySulkPos").transform;
        sound.MoveTarget.localPosition = new Vector3(-3, 0, 3);
        var tree = puppy.AddComponent<BehaviorTree>();
        tree.SetVariable("IsCanMove", new SharedBool());
        tree.SetVariable("IsAction", new SharedBool());
        // The tasks are added in this order: the IsUnhappy gate, a probability check of 60, then
        // the puppy's sulk. With restartWhenComplete, the tree runs again after each pass.
        tree.tasks.Add(new IsUnhappy());
        tree.tasks.Add(new TimeControl { Probability = 60 });
        tree.tasks.Add(new PlayerUnHappyHusky());
        tree.restartWhenComplete = true;
        var player = puppy.AddComponent<HuskyPlayer>();
        player.playerControl = pet;
        // HuskyPlayer gets the husky's controller and the puppy's animator.
        player.PlayerAni = animator;
    }

    static void Chick(PlayerAniController pet)
    {
        var chick = Child(pet.transform, "Chick");
        // The chick is a child of the pet, 1.9 units up.
        chick.transform.localPosition = new Vector3(0, 1.9f, 0);
        var animator = chick.AddComponent<Animator>();
        animator.AddState("Idle", 2f, "Idle");
        // The chick takes the same action states as the scene's pets, plus a Touch state entered
        // by EnterTouch.
        MainScene.ActionStates(animator);
        animator.AddState("Touch", 1f);
        animator.AddTransition(null, "Touch", "EnterTouch");
        animator.AddTransition("Touch", "Idle");
        var player = chick.AddComponent<ChickPlayer>();
        player.playerControl = pet;
        player.PlayerAni = animator;
        var eyes = chick.AddComponent<ChickEyes>();
        eyes.playerControl = pet;
        eyes.PlayerAni = animator;
    }

    // ---------- living-room props: items the actions show, and what they do to the pet ----------
    static void Props(GameObject room, PlayerAniController pet)
    {
        // All props share one object, and components with the same CurrentAniType belong to the
        // same action. Type 1 is the rain and the blocks, 2 the mirror and its laugh, 3 the banana
        // and MovePlayer, 4 MovePos, and 5 the cheese.
        var props = Child(room.transform, "Props").transform;
        var rain = props.gameObject.AddComponent<MoveRain>();
        rain.ChildItem = Child(props, "Rain", false);
        rain.CurrentAniType = 1;
        rain.DelayTime = 0.5f;
        rain.MoveTime = 3;
        var mirror = props.gameObject.AddComponent<MoveMirror>();
        mirror.ChildItem = Child(props, "Mirror", false);
        mirror.CurrentAniType = 2;
        mirror.MoveTime = 3;
        var sound = props.gameObject.AddComponent<MoveItemAudio>();
        sound.Clip = Clip("MirrorLaugh");
        sound.CurrentAniType = 2;
        // The mirror laugh's time is 1, against the mirror's 3.
        sound.MoveTime = 1;
        var banana = props.gameObject.AddComponent<MoveBanana>();
        banana.ChildItem = Child(props, "Banana", false);
        banana.CurrentAniType = 3;
        banana.MoveTime = 5;
        var reset = props.gameObject.AddComponent<MovePlayer>();
        reset.CurrentAniType = 3;
        reset.MoveTime = 5;
        props.gameObject.AddComponent<MoveApple>().ChildItem = Child(props, "Apple", false);
        var balls = props.gameObject.AddComponent<MoveSmallBalls>();
        balls.ChildItem = Child(props, "SmallBalls", false);
        balls.MoveTime = 4;
        var cheese = props.gameObject.AddComponent<MoveCheese>();
        cheese.ChildItem = Child(props, "Cheese", false);
        cheese.CurrentAniType = 5;
        cheese.MoveTime = 4;
        cheese.ResetPos = Child(props, "CheesePos").transform;
        // The cheese's reset point is fixed in world space, 1 to the side and 1 along z from home.
        cheese.ResetPos.position = pet.PlayerPos.position + new Vector3(1, 0, 1);
        var items = props.gameObject.AddComponent<MoveItems>();
        items.ChildItem = Child(props, "Blocks", false);
        items.CurrentAniType = 1;
        items.MoveTime = 3;
        props.gameObject.AddComponent<MovePos>().CurrentAniType = 4;

        // The owl on the shelf flies its loop; the toy block takes a colour.
        var owl = Child(room.transform, "Owl");
        var path = owl.AddComponent<TheowlPath>();
        // The owl waypoints are offsets from o, a point 4 up and 5 along z from home; path_three
        // ends at o itself.
        Vector3 o = pet.PlayerPos.position + new Vector3(0, 4, 5);
        path.path_one = new[] { o + new Vector3(2, 0, 0), o + new Vector3(4, 1, 0) };
        path.path_two = new[] { o + new Vector3(4, 0, 0) };
        path.path_three = new[] { o + new Vector3(0, 1, 0), o };
        path.path_four = new[] { o + new Vector3(-1, 0, 0) };
        Child(owl.transform, "shenti").AddComponent<Animator>();
        var block = Child(room.transform, "ToyBlock");
        block.AddComponent<MeshRenderer>();
        // RandomColor sits on the same object as the block's renderer.
        block.AddComponent<RandomColor>();
    }

    // ---------- the cat's laser toy: the dot goes where the floor is pressed, and the cat follows it ----------
    static void LaserToy(GameObject room, PlayerAniController pet)
    {
        var floor = Child(room.transform, "Floor");
        floor.layer = LayerMask.NameToLayer("MoveLand");
        var box = floor.AddComponent<BoxCollider>();
        // A 40 by 40 floor collider, 1 thick and centred 0.5 down, so its top face is at the floor
        // object's y 0. The MoveLand layer is the one the floor is on for the laser's presses.
        box.center = new Vector3(0, -0.5f, 0);
        box.size = new Vector3(40, 1, 40);
        var laser = Child(room.transform, "Laser").AddComponent<LaserDetection>();
        laser.LineSet = laser.gameObject.AddComponent<LineRenderer>();
        laser.LaserPot = Child(room.transform, "LaserDot").transform;
        // The laser dot becomes the pet's Ball, the object the cat's tree follows.
        pet.Ball = laser.LaserPot.gameObject;
        pet.gameObject.AddComponent<NavMeshAgent>().enabled = true;
        var tree = pet.GetComponent<BehaviorTree>();
        // Strength binds to the tree's variable of that name, and the cat counts as arrived within
        // 0.3. These tasks are appended to what the tree already holds, unlike the dog's yard
        // tree, which is cleared first.
        tree.tasks.Add(new UseLaser { Strength = new SharedFloat { Name = "Strength" }, arriveDistance = 0.3f });
        tree.restartWhenComplete = true;
    }

    // ---------- the dog's sulk: when its happiness is low, now and then it walks off to its spot and sulks ----------
    static void Sulk(PlayerAniController pet)
    {
        pet.gameObject.AddComponent<NavMeshAgent>();
        var tree = pet.GetComponent<BehaviorTree>();
        // The gate, a probability check of 60 and the sulk walk are added in that order, and
        // IsRotate is set for the dog.
        tree.tasks.Add(new IsUnhappy());
        tree.tasks.Add(new TimeControl { Probability = 60 });
        tree.tasks.Add(new PlayerUnHappy { IsRotate = true });
        tree.restartWhenComplete = true;
    }

    /// <summary>The sulk's gate in the pet's tree: happiness at 30 or below.</summary>
    public class IsUnhappy : Conditional
    {
        /// <summary>
        /// The bound is inclusive: a happiness of 30 passes and 31 fails.
        /// </summary>
        public override TaskStatus OnUpdate() => PlayerPrefsKey.GetStateHappyData() <= 30 ? TaskStatus.Success : TaskStatus.Failure;
    }

    // ---------- helpers ----------
    // A rewarded-video unlock panel: watch, or cancel.
    static GameObject UnlockPanel(Transform ui, string name, MonoBehaviour unlock)
    {
        // The panel is made under UIOutDoor. Its watch and cancel buttons call WatchVideoAds and
        // Cancel on the given unlock script.
        var panel = Child(ui.Find("UIOutDoor"), name, false);
        Button(panel.transform, "ButtonWatch", unlock, "WatchVideoAds");
        Button(panel.transform, "ButtonCancel", unlock, "Cancel");
        return panel;
    }

    static DOTweenPath Path(Transform parent, string name, params Vector3[] waypoints)
    {
        var path = Child(parent, name).AddComponent<DOTweenPath>();
        // The waypoints are copied into a new list, so the array passed in is not shared with the
        // path.
        path.wps = new List<Vector3>(waypoints);
        return path;
    }

    static Vector3[] Circle(Vector3 center, float radius, int count)
    {
        var points = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            // Angles step by 2π/count, starting one step in, so the last point is at 2π. The
            // points lie on a circle of the given radius around center + (0, 0, radius) and end at
            // center. With radius 2.5 and 8 points, i = 1 gives (2.5, 0, 2.5), i = 3 gives (0, 0,
            // 5), and i = 7 gives center itself. A count of 0 gives an empty array.
            float a = 2 * Mathf.PI * (i + 1) / count;
            points[i] = center + new Vector3(Mathf.Sin(a) * radius, 0, (1 - Mathf.Cos(a)) * radius);
        }
        return points;
    }

    static AudioClip[] Clips(string name, int count)
    {
        var clips = new AudioClip[count];
        // Clip names are 1-based: Clips("HeadTouch", 3) loads HeadTouch1, HeadTouch2 and
        // HeadTouch3.
        for (int i = 0; i < count; i++) clips[i] = Clip(name + (i + 1));
        return clips;
    }
}
