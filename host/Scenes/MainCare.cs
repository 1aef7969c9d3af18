// The pet care parts of the home scene: the food shop, the kitchen (foods, mouth), the bedroom (bed, lamp, sleep), the dress room (items), the bath, and the level-up model swap.
// MainScene.Build calls Build once, after the rooms and their UIs are made.
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.EventSystems;
using static Kit;

public static class MainCare
{
    // The foods of the kitchen bar and the shop lists: name (a Resources prefab) and the value eating it gives.
    static readonly string[] Foods = { "Cake", "Chocolatecake", "Burrito", "Bread", "Apple", "Carrot", "Juice", "Hamburger", "Can" };
    /// <summary>
    /// Parallel to Foods by index: Foods[i] gives FoodValues[i] when eaten, so Burrito (index 2)
    /// gives 20. Both arrays must keep the same length and order, since the kitchen bar reads
    /// FoodValues[i] for each Foods[i].
    /// </summary>
    static readonly float[] FoodValues = { 10, 15, 20, 10, 10, 10, 10, 20, 15 };
    /// <summary>
    /// All three syrups are listed on the shop's syrup page. Only SyrupRecoverAll and SyrupHungry
    /// get a kitchen bar button and a registered prefab, and SyrupValues is read for them by index,
    /// 0 and 2.
    /// </summary>
    static readonly string[] Syrups = { "SyrupRecoverAll", "SyrupEnergy", "SyrupHungry" };
    static readonly float[] SyrupValues = { 100, 100, 30 };

    /// <summary>
    /// Order matters. The pets are dressed before the kitchen, bedrooms and dress room are built,
    /// because those read each pet's PlayerDressControl (the bedroom takes its EyeRender). The
    /// model swap comes last, since it needs what the other builders return.
    /// </summary>
    public static void Build(UIHUD hud, Transform uiRoot)
    {
        // The event system sends taps and drags onto the 3D foods, bed and lamp (their EventTriggers).
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // The food factories are registered up front, before any kitchen bar button can put a food
        // on the spot.
        RegisterFoods();

        // The HUD's shop panel switches between the food and decoration shops with these two
        // buttons, which call the HUD's methods of the same names.
        var shopPanel = hud._panelshop.transform;
        Button(shopPanel, "ButtonFood", hud, "ButtonFood");
        Button(shopPanel, "ButtonDecoration", hud, "ButtonDecoration");
        BuildFoodShop(hud.FoodShop);

        // Keyed by the room object's name, so the rooms must have distinct names; a repeated name
        // would keep only the last room's pet.
        var pets = new Dictionary<string, PlayerAniController>();
        foreach (var room in new[] { hud.outdoor_camera, hud.livingroom_camera, hud.kitchen_camera, hud.bedroom_camera1, hud.bedroom_camera2, hud.dress_camera })
        {
            // The true argument includes inactive children, so a pet inside a room that starts
            // hidden is still found.
            var pet = room.GetComponentInChildren<PlayerAniController>(true);
            pets[room.name] = pet;
            // Every room pet starts with the small hat size, matching index 0 of the sizes the
            // level-up swap uses.
            Dress(pet, "_Small");
        }

        var mouth = BuildKitchen(hud, pets[hud.kitchen_camera.name]);
        // The mouth returned here, the first bedroom's collection and the four dress collections
        // are kept only to be handed to BuildModelSwap at the end.
        var sleep = BuildBedRoom(hud.bedroom_camera1, pets[hud.bedroom_camera1.name]);
        // Both bedrooms get their own sleep setup, but only the first bedroom's reaction
        // collection is kept and passed to the model swap.
        BuildBedRoom(hud.bedroom_camera2, pets[hud.bedroom_camera2.name]);
        var dress = BuildDressRoom(uiRoot, pets[hud.dress_camera.name]);
        // The upgrade screen gets the same four collections, in the order hat, glasses, skin, eye.
        hud.UpGrade._replaceFurniturereaction_dressroom = dress;
        // The bath pet is looked up here rather than taken from the dictionary. It is not dressed,
        // and it takes no part in the model swap.
        BuildBath(hud.bath_camera, hud.bath_camera.GetComponentInChildren<PlayerAniController>(true));
        BuildModelSwap(hud, uiRoot, pets, mouth, sleep, dress);
    }

    // ---------- the food shop: category grid (locked by level), food pages with a cart, the syrup page ----------
    static void BuildFoodShop(UIFoodShop shop)
    {
        var go = shop.gameObject;
        shop._game_obj = go;
        // The shop keeps the references that its button methods (ButtonFood, ButtonLeft,
        // ButtonRight, AddSnapFood, ButtonExit) work on, and the fields set below fill them.
        shop.panelshop = Child(go.transform, "PanelShop", false);
        var bg = Child(Child(shop.panelshop.transform, "Panel").transform, "FoodShopBg").transform;
        // Moves the category grid 600 units left of its panel's centre.
        bg.localPosition = new Vector3(-600, 0, 0);
        // Seven categories, numbered 1 to 7 in their object and sprite names. buttonshop_list[i]
        // is the lock overlay of category i+1, so the two stay aligned by index.
        shop.buttonshop_list = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            var category = Child(bg, "Category" + (i + 1));
            category.AddComponent<UISprite>().spriteName = "Category" + (i + 1);
            // ButtonFood reads the category number from its label's object name.
            Wire(category.AddComponent<UIButton>().onClick, shop, "ButtonFood", Label(category.transform, (i + 1).ToString()));
            shop.buttonshop_list[i] = Child(category.transform, "Lock", false);
        }
        Button(shop.panelshop.transform, "ButtonExit", shop, "ButtonExit");

        shop.panelfooddown = Child(go.transform, "PanelFood", false);
        var page = shop.panelfooddown.transform;
        Button(page, "ButtonLeft", shop, "ButtonLeft");
        Button(page, "ButtonRight", shop, "ButtonRight");
        Button(page, "ButtonExit", shop, "ButtonExit");
        shop._panelfoodlabel = Label(page, "LabelFood");
        shop.panelfoodlist = Child(page, "PanelFoodList");
        shop.AdsFoodPoint = Child(shop.panelfoodlist.transform, "AdsFoodPoint", false);
        shop.panelfoodsyrup = Child(page, "PanelFoodSyrup", false);
        // The three count labels follow the order of Syrups: A is RecoverAll, B is Energy, C is
        // Hungry.
        shop.specialfoodA = Label(Child(shop.panelfoodsyrup.transform, "SyrupRecoverAll").transform, "Count");
        shop.specialfoodB = Label(Child(shop.panelfoodsyrup.transform, "SyrupEnergy").transform, "Count");
        shop.specialfoodC = Label(Child(shop.panelfoodsyrup.transform, "SyrupHungry").transform, "Count");
        shop.panellock = Child(page, "PanelLock", false);
        Label(shop.panellock.transform, "Label");

        // The goods in front of the shop: a list per category (index 0 is the syrups), the syrups and the cart.
        shop.foodgameobj = Child(go.transform, "FoodShopGoods", false);
        shop.foodlistobj = Child(shop.foodgameobj.transform, "FoodList");
        shop.foodlist = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            shop.foodlist[i] = Child(shop.foodlistobj.transform, "List" + (i + 1), false);
            // Index 0 is special-cased because (0 - 1) % 9 is -1 in C#, which would throw. For i
            // from 1 to 6 the two foods are Foods[i-1] and Foods[i+2], so List2 holds Cake and
            // Bread and List7 holds Carrot and Can; both indexes stay below 9, so the modulo never
            // wraps.
            string[] goods = i == 0 ? Syrups : new[] { Foods[(i - 1) % Foods.Length], Foods[(i + 2) % Foods.Length] };
            foreach (var good in goods)
            {
                var item = Child(shop.foodlist[i].transform, good);
                // Each goods button passes its own object to AddSnapFood, so the shop receives the
                // tapped item itself, named after its food.
                Wire(item.AddComponent<UIButton>().onClick, shop, "AddSnapFood", item);
            }
        }
        shop.foodsyrupobj = Child(shop.foodgameobj.transform, "FoodSyrup", false);
        // The syrup display gets one child per syrup, in Syrups order, with no buttons.
        foreach (var syrup in Syrups) Child(shop.foodsyrupobj.transform, syrup);
        shop.cart = Child(shop.foodgameobj.transform, "Cart");
        // The cart sits two units below the goods' root.
        shop.cart.transform.localPosition = new Vector3(0, -2, 0);
    }

    // ---------- the kitchen: the food bar (HUD), the food spot, the mouth ----------
    static MouseZoon BuildKitchen(UIHUD hud, PlayerAniController pet)
    {
        var room = hud.kitchen_camera.transform;
        // A physics raycaster on the room camera lets the event system deliver pointer events to
        // 3D colliders, which the food triggers rely on.
        room.Find("CameraRig/Camera").gameObject.AddComponent<PhysicsRaycaster>();
        var animator = pet.GetComponent<Animator>();
        // Eat and Full are one-shot reactions that each return to Idle when done.
        animator.AddState("Eat", 1f);
        animator.AddTransition(null, "Eat", "Eat");
        animator.AddTransition("Eat", "Idle");
        animator.AddState("Full", 1f);
        animator.AddTransition(null, "Full", "Full");
        animator.AddTransition("Full", "Idle");

        // The pet's head aims at a dragged food; its interaction system's hands fetch food for the reaching species.
        var neck = Child(pet.transform, "Neck").transform;
        neck.localPosition = new Vector3(0, 1.2f, 0);
        var aim = pet.gameObject.AddComponent<AimIK>();
        // The aim solver starts off. Its transform is the neck, so aiming turns the head from 1.2
        // units up rather than from the root.
        aim.enabled = false;
        aim.solver.transform = neck;
        var pin = Child(pet.transform, "PunchPin").transform;
        // The pin sits at head height, one unit in front (local -z); AimBoxing keeps it as its
        // rest point.
        pin.localPosition = new Vector3(0, 1.2f, -1);
        var hands = Child(room, "InteractionSystem").AddComponent<InteractionSystem>();
        // The four interaction targets are children of the room's interaction system, not of the
        // pet.
        foreach (var name in new[] { "Target PivotLeft", "Target PivotRight", "LeftInteraction", "RightInteraction" })
            Child(hands.transform, name).AddComponent<InteractionObject>();

        var mouthGo = Child(room, "MouthZone");
        mouthGo.transform.localPosition = new Vector3(0, 1.3f, -0.6f);
        var zone = mouthGo.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        // The trigger box is centred at local (0, 1.3, -0.6) and spans 3 units in z, from -2.1 to
        // 0.9. A food moved along the pet's front therefore reaches it well before the face.
        zone.size = new Vector3(0.8f, 0.6f, 3f);
        var mouth = mouthGo.AddComponent<MouseZoon>();
        mouth.FoodMovePos = Child(mouthGo.transform, "FoodMovePos").transform;
        // The point a food is moved to sits 0.1 in front of the box centre.
        mouth.FoodMovePos.localPosition = new Vector3(0, 0, 0.1f);
        mouth.PlayerAnimator = animator;
        mouth.playerRender = pet.BlendShapes;
        mouth.AimIKSet = aim;
        mouth.AudioSet = Source(mouthGo);
        mouth.EatClip = Clip("Eat");

        var boxing = Child(room, "AimBoxing").AddComponent<AimBoxing>();
        boxing.aimIK = aim;
        boxing.pin = pin;
        // DefaultPos takes the pin's world position now, as a copied Vector3, so the rest point
        // does not follow the pin if the pet is moved later.
        boxing.DefaultPos = pin.position;
        boxing.transform.position = pin.position;

        // The food spot: a food appears here from the bar; its reactions make the reaching species take it.
        var foods = Child(room, "Foods");
        var reactions = Child(foods.transform, "FoodReactions").AddComponent<PLayerReactionCollection>();
        var take = ScriptableObject.CreateInstance<PLayerFinalIkEnterReaction>();
        var give = ScriptableObject.CreateInstance<PLayerFinalIkEnterReaction>();
        give.delay = 1f;
        var other = ScriptableObject.CreateInstance<PLayerFinalIkTransferReaction>();
        other.effect_type = FullBodyBipedEffector.LeftHand;
        other.delay = 0.5f;
        // The order is kept as built: the reach, then the handover after a 1 second delay, then
        // the left-hand transfer after 0.5 seconds.
        reactions.reactions = new PlayerReaction[] { take, give, other };
        var product = Child(foods.transform, "ProductFood").AddComponent<ProductFood>();
        product.transform.localPosition = new Vector3(1.2f, 0.5f, -1f);
        product.clickreactioncollection = reactions;
        // A placed food moves toward the mouth zone, so eating depends on the trigger box above.
        product.move_target = mouthGo.transform;
        product.interactionSystem = hands;
        // The spot is set to the right hand.
        product.currentleftorright = ProductFood.LeftOrRight.right;

        // The kitchen bar (shown by the HUD in the kitchen): a button per food puts one on the spot.
        var bar = hud._panelfoodcount.transform;
        // The button's object name, the food's prefab name and its value travel together. For
        // example, the Burrito button calls ProductFoodNow("Burrito", 20, 0).
        for (int i = 0; i < Foods.Length; i++) Button(bar, Foods[i], product, "ProductFoodNow", Foods[i], FoodValues[i], 0);
        // SyrupValues[0] and SyrupValues[2] are 100 and 30, read by index from the Syrups order.
        Button(bar, "SyrupRecoverAll", product, "ProductFoodNow", "SyrupRecoverAll", SyrupValues[0], 0);
        Button(bar, "SyrupHungry", product, "ProductFoodNow", "SyrupHungry", SyrupValues[2], 0);
        return mouth;
    }

    // A food prefab: tapped (ClickFoodTrigger) or dragged (TouchMoveFoodTrigger) to the mouth, removed once eaten.
    static void RegisterFoods()
    {
        // A new list holding a copy of Foods plus the two bar syrups; the Foods array itself is
        // not changed.
        var names = new List<string>(Foods);
        names.Add("SyrupRecoverAll");
        names.Add("SyrupHungry");
        // Each lambda captures its own foreach variable, so each registered factory builds an
        // object named for its own food, not for the last one.
        foreach (var food in names)
            Resources.Register(food, () =>
            {
                var go = new GameObject(food);
                // The 0.4 unit cube collider is what taps, drags and the mouth trigger hit.
                go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
                go.AddComponent<InteractionObject>();
                go.AddComponent<ClickFoodTrigger>();
                go.AddComponent<TouchMoveFoodTrigger>();
                go.AddComponent<DelayRemoveFood>();
                return go;
            });
    }

    // ---------- the bedroom: bed and lamp toggle sleep ----------
    static PLayerReactionCollection BuildBedRoom(GameObject room, PlayerAniController pet)
    {
        room.transform.Find("CameraRig/Camera").gameObject.AddComponent<PhysicsRaycaster>();
        var animator = pet.GetComponent<Animator>();
        animator.AddState("Sleep", 1f);
        animator.AddTransition(null, "Sleep", "Sleep", true);
        animator.AddTransition("Sleep", "Idle", "Sleep", false);
        // PlayerSleepControl reads the eye renderer from the PlayerDressControl that Dress added
        // earlier, so this must run after Dress.
        var sleepControl = pet.gameObject.AddComponent<PlayerSleepControl>();
        sleepControl.playerAni = animator;
        sleepControl.PlayerType = pet.CurrentPlayerType;
        sleepControl.EyeRender = pet.GetComponent<PlayerDressControl>().EyeRender;

        var reactions = Child(room.transform, "SleepReactions").AddComponent<PLayerReactionCollection>();
        var sleep = ScriptableObject.CreateInstance<PlayerSleepReaction>();
        sleep.CurrentType = pet.CurrentPlayerType;
        sleep.skinnedmeshrender = pet.BlendShapes;
        sleep.PlayerAni = animator;
        // The dark cover and the Zzz marks are made per room, so each of the two bedrooms drives
        // its own.
        sleep.hidebg = Child(room.transform, "HideBg", false);
        sleep.zzzz = Child(room.transform, "Zzz", false);
        sleep.audiosource = Source(reactions.gameObject);
        sleep._clip = Clip("Lamp");
        sleep._clipsleep = Clip("Snore");
        reactions.reactions = new PlayerReaction[] { sleep };

        // Bed and lamp share one reaction collection, so tapping either runs the same sleep
        // reaction. The bed's box is 2.5 by 0.8 by 2 at local (2.2, 0.4, 1).
        Tappable(room.transform, "Bed", new Vector3(2.2f, 0.4f, 1f), new Vector3(2.5f, 0.8f, 2f), reactions);
        Tappable(room.transform, "Lamp", new Vector3(-2f, 1.5f, 1f), new Vector3(0.6f, 1f, 0.6f), reactions);
        return reactions;
    }

    /// <summary>
    /// Builds a box collider of the given size at the given local position, with a ClickTrigger
    /// that plays the given collection on a tap.
    /// </summary>
    static void Tappable(Transform room, string name, Vector3 position, Vector3 size, PLayerReactionCollection reactions)
    {
        var go = Child(room, name);
        go.transform.localPosition = position;
        go.AddComponent<BoxCollider>().size = size;
        go.AddComponent<ClickTrigger>().playreactioncollection = reactions;
    }

    // ---------- the dress room: item buttons choose a hat, glasses, skin or eye for the pet ----------
    static ReactionCollection[] BuildDressRoom(Transform uiRoot, PlayerAniController pet)
    {
        pet.gameObject.AddComponent<PlayerDressRotate>();
        var dressControl = pet.GetComponent<PlayerDressControl>();
        // The point's four slots are the dress control's own hat and glasses points and body and
        // eye renderers, so items land where Dress placed them.
        var point = pet.gameObject.AddComponent<PlayerDressPoint>();
        point.HatCollect = dressControl.HatPoint.gameObject;
        point.GlassesCollect = dressControl.GlassesPoint.gameObject;
        point.SkinCollect = dressControl.BodyRender.gameObject;
        point.EyeCollect = dressControl.EyeRender.gameObject;

        var common = uiRoot.Find("UIDressUp/Panel_Common");
        var holder = Child(uiRoot, "DressReactions");
        // The names, levels and prices are parallel per item: Hat/Cap unlocks at level 3 for 50,
        // and Hat/Bow at level 11 for 100. A levels or prices array shorter than names throws
        // IndexOutOfRangeException in Items.
        var hats = Items<FurnitureGameObjectData>(holder.transform, common, "Hat", "PlayerHat", point.HatCollect, new[] { "Hat/Crown", "Hat/Cap", "Hat/Bow" }, new[] { 1, 3, 11 }, new[] { 0, 50, 100 });
        var glasses = Items<FurnitureGameObjectData>(holder.transform, common, "Glasses", "PlayerGlasses", point.GlassesCollect, new[] { "Glasses/Round", "Glasses/Sun" }, new[] { 1, 5 }, new[] { 0, 80 });
        var skins = Items<FurnitureMetialData>(holder.transform, common, "Skin", "PlayerSkin", point.SkinCollect, new[] { "Skin/Skin_1", "Skin/Skin_2", "Skin/Skin_3" }, new[] { 1, 1, 9 }, new[] { 0, 30, 60 });
        var eyes = Items<FurnitureMetialData>(holder.transform, common, "Eye", "PlayerEye", point.EyeCollect, new[] { "Eye/Eye_1", "Eye/Eye_2" }, new[] { 1, 2 }, new[] { 0, 20 });
        ((ReplacFurnitureReaction)hats.reactions[0]).AddHat = "_Small";
        // Returned in the order hat, glasses, skin, eye, which Build and the model swap index by 0
        // to 3.
        return new[] { hats, glasses, skins, eyes };
    }

    // One kind of item: its collection (a ReplacFurnitureReaction saving under key), and a button per item choosing it.
    static ReactionCollection Items<T>(Transform holder, Transform buttons, string kind, string key, GameObject parent, string[] names, int[] levels, int[] prices) where T : FurnitureData, new()
    {
        // One collection per kind, named for example HatReaction, under the shared holder.
        var collection = Child(holder, kind + "Reaction").AddComponent<ReactionCollection>();
        var replace = ScriptableObject.CreateInstance<ReplacFurnitureReaction>();
        replace.SaveKey = key;
        replace.furniture_type_name = kind;
        replace.furniture_scene_name = "DressRoom";
        replace.replacefurnitureparent[0] = parent;
        // One data entry per name; entry i is what button i selects.
        replace.furnituredatas = new FurnitureData[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            var data = new T { furniture_name = names[i], furniture_unlocklevel = levels[i], furniture_price = prices[i] };
            // The type test picks what to load from the same Resources path: a prefab for hats and
            // glasses (FurnitureGameObjectData), or a material for skins and eyes
            // (FurnitureMetialData).
            if (data is FurnitureGameObjectData obj) obj.furniture_gameobj = Resources.Load<GameObject>(names[i]);
            if (data is FurnitureMetialData mat) mat.furniture_material = Resources.Load<Material>(names[i]);
            replace.furnituredatas[i] = data;
            // Buttons are found by name under the dress panel and numbered from 1. Item 0 of Hat
            // is ButtonHat1, which calls SelectItem(0).
            Button(buttons, "Button" + kind + (i + 1), collection, "SelectItem", i);
        }
        // The collection holds only the replace reaction, which BuildDressRoom then casts back
        // from reactions[0].
        collection.reactions = new PlayerReaction[] { replace };
        return collection;
    }

    // Every room's pet dresses from the saved items (a hat and glasses point, body and eye renderers).
    static void Dress(PlayerAniController pet, string size)
    {
        var dress = pet.gameObject.AddComponent<PlayerDressControl>();
        dress.HatPoint = Child(pet.transform, "HatPoint").transform;
        // The hat point is 2 units up; the glasses point is 1.6 up and 0.4 in front (local -z).
        dress.HatPoint.localPosition = new Vector3(0, 2f, 0);
        dress.GlassesPoint = Child(pet.transform, "GlassesPoint").transform;
        dress.GlassesPoint.localPosition = new Vector3(0, 1.6f, -0.4f);
        dress.BodyRender = pet.BlendShapes;
        dress.EyeRender = Child(pet.transform, "Eye").AddComponent<SkinnedMeshRenderer>();
        // Slot 0 is the eye white and slot 1 the iris. The default iris, Eye/Eye_1, is also the
        // first eye item, which unlocks at level 1 for 0.
        dress.EyeRender.sharedMaterials = new[] { Resources.Load<Material>("Eye/EyeWhite"), Resources.Load<Material>("Eye/Eye_1") };
        // This pet has no wing or eye mesh renderers, so both arrays are set empty rather than
        // left null.
        dress.WingsRender = new SkinnedMeshRenderer[0];
        dress.EyeMeshRender = new MeshRenderer[0];
        // The hat size suffix, such as "_Small", is kept along with an empty glasses choice.
        dress.AddHat = size;
        dress.AddGlasses = "";
    }

    // ---------- the bath: toilet, sponge, shower, and the walls the pet points at ----------
    static void BuildBath(GameObject room, PlayerAniController pet)
    {
        // The bath code keeps the shower and the pointing target between z 232 and 235.
        room.transform.position = new Vector3(0, 0, 240);
        // With the room at z 240, the stand point at local -6 is world z 234 and the shower at
        // local -7.4 is world z 232.6. Both fall inside the 232 to 235 band.
        var camera = room.transform.Find("CameraRig/Camera").GetComponent<Camera>();
        pet.transform.localPosition = new Vector3(0, 0, -6);
        // PlayerPos is set to the same local position, so the pet's home and its placed position
        // agree at the stand point.
        pet.PlayerPos.localPosition = pet.transform.localPosition;
        var animator = pet.GetComponent<Animator>();
        // Walk and Pee can each be entered from any state, and each returns to Idle.
        animator.AddState("Walk", 1f);
        animator.AddTransition(null, "Walk", "Walk", true);
        animator.AddTransition("Walk", "Idle", "Walk", false);
        animator.AddState("Pee", 1f);
        animator.AddTransition(null, "Pee", "Pee", true);
        animator.AddTransition("Pee", "Idle", "Pee", false);

        // The body the sponge soaps (the Wash layer, tagged Player).
        var body = Child(pet.transform, "WashBody");
        // The walls, floor, door and toilet below share the Wash layer. The Player tag is the only
        // thing set here that sets the body apart from them.
        body.layer = LayerMask.NameToLayer("Wash");
        body.tag = "Player";
        var bodyBox = body.AddComponent<BoxCollider>();
        // Centred 0.8 up, the box covers heights from 0.2 to 1.4.
        bodyBox.center = new Vector3(0, 0.8f, 0);
        bodyBox.size = new Vector3(1.2f, 1.2f, 1f);

        var bath = Child(room.transform, "BathRoomControl").AddComponent<BathRoomControl>();
        bath.PlayerTrans = pet.transform;
        bath.PlayerAni = animator;
        // The stand, pee and move-end points are children of the room, so they move with it. The
        // pee point is at x 1.2, beside the toilet at (1.2, 0.4, -5.2).
        bath.StandPos = Point(room.transform, "StandPos", new Vector3(0, 0, -6));
        bath.PeePos = Point(room.transform, "PeePos", new Vector3(1.2f, 0, -5.5f));
        bath.MoveEndPos = Point(room.transform, "MoveEndPos", new Vector3(0.9f, 0, -6.4f));
        bath.CameraTrans = camera.transform;
        bath.BathCamera = camera;
        bath.ShowerDistance = 3.2f;

        // The door animator's two states are entered by the Close and Open triggers.
        bath.ToiletDoor = Child(room.transform, "ToiletDoor", false).AddComponent<Animator>();
        bath.ToiletDoor.AddState("Opened", 1f);
        bath.ToiletDoor.AddState("Closed", 1f);
        bath.ToiletDoor.AddTransition(null, "Closed", "Close");
        bath.ToiletDoor.AddTransition(null, "Opened", "Open");

        var sponge = Wash(room.transform, "Sponge", new Vector3(0.6f, 0.3f, -7.4f), new Vector3(0.4f, 0.3f, 0.3f));
        bath.SpongeTrans = sponge.transform;
        // The default point copies the sponge's starting local position, so the sponge can be
        // returned to exactly where it was built.
        bath.SpongeDefaultTrans = Point(room.transform, "SpongeDefault", sponge.transform.localPosition);
        bath.BubbleEffect = Child(sponge.transform, "BubbleEffect", false).AddComponent<ParticleSystem>();
        GameObject[] bubbles = new GameObject[2];
        // The two bubble objects are made inside the engine's asset scope, as are the dragon's
        // fire ball and the level-up models.
        using (Engine.AssetScope())
            for (int i = 0; i < bubbles.Length; i++) bubbles[i] = new GameObject("Bubble" + (i + 1));
        bath.Bubbles = bubbles;

        var shower = Wash(room.transform, "Shower", new Vector3(-0.6f, 2f, -7.4f), new Vector3(0.4f, 0.4f, 0.3f));
        // The shower starts hidden; its default point still records where it was placed.
        shower.SetActive(false);
        bath.ShowerTrans = shower.transform;
        bath.ShowerDefaultTrans = Point(room.transform, "ShowerDefault", shower.transform.localPosition);
        bath.ShowerPunchTrans = Child(shower.transform, "ShowerPunch").transform;
        bath.WaterEffect = Child(shower.transform, "Water", false);

        // The wall, floor, door and toilet are the surfaces a tap can point at. The floor is 20 by
        // 8, and because it is 0.2 thick at y -0.1, its top is at y 0.
        Wash(room.transform, "Wall", new Vector3(0, 2.5f, -4.5f), new Vector3(20, 10, 0.2f));
        Wash(room.transform, "Floor", new Vector3(0, -0.1f, -6), new Vector3(20, 0.2f, 8));
        Wash(room.transform, "Door", new Vector3(-1.2f, 1.5f, -5f), new Vector3(1.2f, 3, 0.2f));
        Wash(room.transform, "Toilet", new Vector3(1.2f, 0.4f, -5.2f), new Vector3(0.8f, 0.8f, 0.6f));

        bath.AudioSet = Source(bath.gameObject);
        bath.BubbleClip = Clip("Bubble");
        bath.WaterClip = Clip("Water");
        bath.CloseDoorClip = Clip("CloseDoor");
        bath.ToiletClip = Clip("Toilet");
        bath.ToiletIdleClip = Clip("ToiletIdle");

        // The fade cover is a sprite under the fade object, and the fade is handed to the bath
        // control.
        var fade = Child(room.transform, "Fade").AddComponent<FadeIn>();
        fade.FadeWidget = Child(fade.transform, "FadeCover", false).AddComponent<UISprite>();
        bath.FadeSet = fade;

        // Pointing: this target eases to the tapped spot; the pet's aim follows it from its pin.
        var neck = Child(pet.transform, "Neck").transform;
        neck.localPosition = new Vector3(0, 1.2f, 0);
        var aimIK = pet.gameObject.AddComponent<AimIK>();
        aimIK.solver.transform = neck;
        // The aim target lives in the room, not on the pet. Its pin is on the pet, 0.4 to the
        // side, 1.2 up and 0.5 in front.
        var aim = Child(room.transform, "AimTarget").AddComponent<AimClick>();
        aim.BathControl = bath;
        aim.PlayerAniControl = pet;
        aim.aimIK = aimIK;
        aim.pin = Child(pet.transform, "AimPin").transform;
        aim.pin.localPosition = new Vector3(0.4f, 1.2f, -0.5f);
        aim.AudioSet = Source(aim.gameObject);
        aim.ClickWallClip = Clip("ClickWall");
        aim.ClickToiletClip = Clip("ClickToilet");
        aim.ClickDoorClip = Clip("ClickDoor");
        aim.ClickFloorClip = Clip("ClickFloor");
        // The bath control and the aim target reference each other.
        bath.AimSet = aim;
    }

    /// <summary>
    /// Puts a box collider of the given size on the Wash layer at a local position in the room. The
    /// object is returned so the caller can keep it.
    /// </summary>
    static GameObject Wash(Transform room, string name, Vector3 position, Vector3 size)
    {
        var go = Child(room, name);
        go.layer = LayerMask.NameToLayer("Wash");
        go.transform.localPosition = position;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>
    /// Makes an empty marker at a local position in the room and returns its transform.
    /// </summary>
    static Transform Point(Transform room, string name, Vector3 position)
    {
        var t = Child(room, name).transform;
        t.localPosition = position;
        return t;
    }

    // ---------- the level-up model swap: the bird grows at the levels in ChangeLevel, in every room ----------
    static void BuildModelSwap(UIHUD hud, Transform uiRoot, Dictionary<string, PlayerAniController> pets, MouseZoon mouth, PLayerReactionCollection sleep, ReactionCollection[] dress)
    {
        var set = new GameObject("PlayerChangeSet").AddComponent<PlayerChangeSet>();
        // The kind is taken from the outdoor pet.
        set.PlayerType = pets[hud.outdoor_camera.name].CurrentPlayerType;
        // Baby and Child (levels 1-10), Big Child (11-18), Adult (19 and up); the hats come small, middle and full size.
        set.ChangeLevel = new[] { 0, 11, 19 };
        // The sizes array is parallel to ChangeLevel and to each model array built below. A level
        // of 15 is at least 11 but below 19, so it maps to index 1: the _Middle model with middle
        // hats.
        string[] sizes = { "_Small", "_Middle", "" };
        set.UIOut = uiRoot.GetComponentInChildren<UIOutDoor>(true);
        set.UILiving = uiRoot.GetComponentInChildren<UILivingRoom>(true);
        set.MouseSet = mouth;
        // The aim boxing is found in the kitchen room rather than passed in; the true argument
        // allows it to be inactive.
        set.AimSet = hud.kitchen_camera.GetComponentInChildren<AimBoxing>(true);
        set.SleepReaction = sleep;
        set.HatReaction = dress[0];
        set.GlassesReaction = dress[1];
        set.SkinReaction = dress[2];
        set.EyeReaction = dress[3];
        // The five holders and the five model sets cover outdoor, the living room, the kitchen,
        // the first bedroom and the dress room. The second bedroom and the bath are not swapped.
        set.OutDoorPos = Holder(hud.outdoor_camera, pets[hud.outdoor_camera.name]);
        set.LivingPos = Holder(hud.livingroom_camera, pets[hud.livingroom_camera.name]);
        set.KitchenPos = Holder(hud.kitchen_camera, pets[hud.kitchen_camera.name]);
        set.BedPos = Holder(hud.bedroom_camera1, pets[hud.bedroom_camera1.name]);
        set.DressPos = Holder(hud.dress_camera, pets[hud.dress_camera.name]);
        // Each room gets three fresh clones of its own pet. The kitchen models, for instance,
        // carry the kitchen's neck and AimIK.
        set.OutDoorPlayers = Models(pets[hud.outdoor_camera.name], sizes);
        set.LivingPlayers = Models(pets[hud.livingroom_camera.name], sizes);
        set.KitchenPlayers = Models(pets[hud.kitchen_camera.name], sizes);
        set.BedPlayers = Models(pets[hud.bedroom_camera1.name], sizes);
        set.DressPlayers = Models(pets[hud.dress_camera.name], sizes);
    }

    // The pet's place in its room ("<room>/Player/<pet>"), which the swap empties and refills.
    static Transform Holder(GameObject room, PlayerAniController pet)
    {
        // A pet that already sits under its own holder keeps that parent, as an adopted outdoor
        // pet does under Player. Otherwise a Player child is made.
        if (pet.transform.parent != room.transform) return pet.transform.parent;
        var holder = Child(room.transform, "Player").transform;
        // Reparenting with worldPositionStays false keeps the pet's local position, so it keeps
        // its offset inside the room.
        pet.transform.SetParent(holder, false);
        return holder;
    }

    // The room's pet as a model per size: the same pet with a bigger body, dressing with that size's hats (NGUITools.AddChild resets the root's scale).
    static GameObject[] Models(PlayerAniController pet, string[] sizes)
    {
        var models = new GameObject[sizes.Length];
        using (Engine.AssetScope())
            for (int i = 0; i < sizes.Length; i++)
            {
                // Instantiate clones the pet with all components added so far, including the
                // PlayerDressControl from Dress.
                models[i] = Object.Instantiate(pet.gameObject);
                models[i].name = "Bird" + (i == 0 ? "" : i == 1 ? "_Middle" : "_Big");
                // The child Body is scaled 1, 1.25 and 1.5 for indexes 0, 1 and 2. The pet must
                // have a child named Body; otherwise Find returns null and this line throws.
                models[i].transform.Find("Body").localScale = Vector3.one * (1 + 0.25f * i);
                // Each model then dresses at its own size; the _Big model, for example, takes the
                // full-size hats ("").
                models[i].GetComponent<PlayerDressControl>().AddHat = sizes[i];
            }
        return models;
    }
}
