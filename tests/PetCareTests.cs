/*
 * Drives the home scene through a scripted runner (click, tap, mouse, touch and wait commands) and
 * checks the result through object paths, component state and saved PlayerPrefs values. Each test
 * seeds saved state through PlayerPrefsKey (level, coins, foods, the five stats and the room),
 * starts the "Main" scene and waits a second before acting. Small helpers turn world positions
 * into screen points for taps and drags. PutFood places a HUD food in the kitchen and hands back
 * the newest piece. Restart starts the scene again without reseeding, so later assertions read
 * only what the earlier run saved.
 */
using System;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

// Pet care in the home scene: food shop, feeding, starter foods, bath, bedroom sleep, dress-up, the level-up model swap.
public class PetCareTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so these resets run before each Fact and no test
    /// inherits the previous test's home, saved time or sleep flag.
    /// </summary>
    public PetCareTests()
    {
        ResetHome();
        PlayerPrefsKey.PreviousTime = 0;
        PlayerPrefsKey.PlayerIsSleep = false;
        UIPanelLoadName.is_on = true;
    }

    /// <summary>
    /// True exactly when Go returns an object for the path, so a false result covers whatever Go
    /// reports as absent.
    /// </summary>
    static bool Active(string path) => Go(path) != null;
    /// <summary>
    /// The runner's reply must be empty, so any text it returns fails the test at the click itself
    /// rather than at a later assertion.
    /// </summary>
    static void Click(string path) => Assert.Equal("", Run("click " + path));

    static Vector2 ScreenOf(Transform t) => OnScreen(t.position);
    /// <summary>
    /// Invariant formatting keeps the decimal point a dot whatever the machine's culture, so the
    /// runner always parses the coordinates the same way.
    /// </summary>
    static void Tap(Transform t) { var p = ScreenOf(t); Run(FormattableString.Invariant($"tap {p.x} {p.y}")); }

    /// <summary>
    /// All five stats get the same starting value (50 by default), and the expected numbers below
    /// are traced from it, e.g. a cake takes hunger from 50 to 60. The room numbers used are 1
    /// living room, 2 kitchen, 3 bedroom, 4 dress room and 5 bath, judging by the cameras each test
    /// reads.
    /// </summary>
    static void StartHome(int room, float stats = 50)
    {
        foreach (var set in new Action<float>[] { PlayerPrefsKey.SetStateHappyData, PlayerPrefsKey.SetStateIntelligenceData, PlayerPrefsKey.SetStateHungerData, PlayerPrefsKey.SetStateCleanData, PlayerPrefsKey.SetStateSleepData })
            set(stats);
        PlayerPrefsKey.CurrentRoomNumber = room;
        StartAt("Main");
        Run("wait 1");
    }

    static void Restart(int room)
    {
        // Nothing is reseeded after the reset, so food counts, dress choices and the pet model
        // come back only if the game saved them.
        Engine.Reset();
        PlayerPrefsKey.CurrentRoomNumber = room;
        StartAt("Main");
        Run("wait 1");
    }

    const string Shop = "UIRoot/PanelFoodShop";

    [Fact]
    public void FoodShopUnlocksCategoriesByLevelTurnsPagesShowsSyrupStocksAndDropsFoodInTheCart()
    {
        // Level 5 places the lock cutoff between categories 3 and 4 of the table in the comment
        // below.
        PlayerPrefsKey.SetGameCurrentLevelData(5);
        // Two energy syrups in stock make the syrup page show the count "2".
        PlayerPrefsKey.AddCurrentFood("SyrupEnergy", 2, 5f);
        // Forty coins give the later check something to prove unspent.
        PlayerPrefsKey.AddGameCoins(40);
        StartHome(0);
        Click("UIRoot/HUD/ButtonShop");
        Click("UIRoot/HUD/PanelShop/ButtonFood");
        Assert.False(Active("UIRoot/HUD"));
        string grid = Shop + "/PanelShop/Panel/FoodShopBg/Category";
        // The code's table {0,0,5,9,14,18,22}: at level 5 the first three are open.
        for (int i = 1; i <= 7; i++) Assert.Equal(i > 3, Active(grid + i + "/Lock"));

        // Category 4 opens the food page on Vegetables, which the table's fourth entry, 9, keeps
        // locked at level 5.
        Click(grid + "4");
        Run("wait 1");
        Assert.False(Active(Shop + "/PanelShop"));
        Assert.Equal("Vegetables", Text(Shop + "/PanelFood/LabelFood"));
        Assert.Equal("Level 9 Unlock", Text(Shop + "/PanelFood/PanelLock/Label"));
        // Left steps back one page to Fruit, category 3, which is open, so the lock panel hides.
        Click(Shop + "/PanelFood/ButtonLeft");
        Assert.Equal("Fruit", Text(Shop + "/PanelFood/LabelFood"));
        Assert.False(Active(Shop + "/PanelFood/PanelLock"));
        // Two more steps left pass one page and land on Syrup.
        Click(Shop + "/PanelFood/ButtonLeft");
        Click(Shop + "/PanelFood/ButtonLeft");
        Assert.Equal("Syrup", Text(Shop + "/PanelFood/LabelFood"));
        Assert.Equal("2", Text(Shop + "/PanelFood/PanelFoodSyrup/SyrupEnergy/Count"));
        // Only energy syrup was seeded, so the recover-all entry stays hidden, and the syrup page
        // shows no cart.
        Assert.False(Active(Shop + "/PanelFood/PanelFoodSyrup/SyrupRecoverAll"));
        Assert.False(Active(Shop + "/FoodShopGoods/Cart"));
        Click(Shop + "/PanelFood/ButtonLeft");
        Assert.Equal("Can", Text(Shop + "/PanelFood/LabelFood"));
        // From Can, two steps right pass Syrup and land on Bread, the page between Syrup and
        // Fruit.
        Click(Shop + "/PanelFood/ButtonRight");
        Click(Shop + "/PanelFood/ButtonRight");
        Assert.Equal("Bread", Text(Shop + "/PanelFood/LabelFood"));

        // The first entry of the Bread page's list is dropped into the cart.
        var item = Go(Shop + "/FoodShopGoods/FoodList/List2").transform.GetChild(0);
        Click(Shop + "/FoodShopGoods/FoodList/List2/" + item.name);
        Run("wait 1");
        var cart = Go(Shop + "/FoodShopGoods/Cart").transform;
        Assert.Equal(1, cart.childCount);
        // After a second the single dropped item rests more than 1.1 units above the cart's
        // origin.
        Assert.True(cart.GetChild(0).position.y > cart.position.y + 1.1f);
        // Dropping into the cart spends nothing (the code charges no coins or stock).
        Assert.Equal(40, PlayerPrefsKey.GetGameCoins());

        // The first exit returns only to the category grid. The second closes the shop, brings the
        // HUD back and empties the cart.
        Click(Shop + "/PanelFood/ButtonExit");
        Assert.True(Active(Shop + "/PanelShop"));
        Click(Shop + "/PanelShop/ButtonExit");
        Assert.False(Active(Shop));
        Assert.True(Active("UIRoot/HUD"));
        Assert.Equal(0, cart.childCount);
    }

    const string Kitchen = "KitchenCamera";
    /// <summary>
    /// Placed foods become children of ProductFood, so the last child is always the piece placed
    /// most recently.
    /// </summary>
    static Transform Spot => Go(Kitchen + "/Foods/ProductFood").transform;

    static Transform PutFood(string food)
    {
        // Half a second lets the placed piece appear under the spot before PutFood reads it.
        Click("UIRoot/HUD/PanelFoodCount/" + food);
        Run("wait 0.5");
        return Spot.GetChild(Spot.childCount - 1);
    }

    /// <summary>
    /// One press, a single move and a release at the target, with no intermediate points.
    /// </summary>
    static void Drag(Transform food, Transform to)
    {
        Mouse("down", ScreenOf(food));
        Mouse("move", ScreenOf(to));
        Mouse("up", ScreenOf(to));
    }

    [Fact]
    public void FoodTappedOrDraggedToTheMouthIsEatenAndRaisesTheSavedHunger()
    {
        StartHome(2);
        var pet = Go(Kitchen).GetComponentInChildren<PlayerAniController>().GetComponent<Animator>();
        // The starter grant gives one cake, so eating it should bring the stock to 0.
        var cake = PutFood("Cake");
        Tap(cake);
        Run("wait 0.8");
        Assert.True(pet.GetCurrentAnimatorStateInfo(0).IsName("Eat"));
        Run("wait 1");
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // proves the cake was consumed.
        Assert.True(cake == null);
        Assert.Equal(60f, PlayerPrefs.GetFloat("StateHunger"));
        Assert.Equal(0, PlayerPrefsKey.GetCurrentFoodNum("Cake"));

        var burrito = PutFood("Burrito");
        // Dropping on the mouth zone feeds like a tap, so hunger goes 60 to 80 in both the saved
        // value and the live manager.
        Drag(burrito, Go(Kitchen + "/MouthZone").transform);
        Run("wait 1");
        Assert.True(burrito == null);
        Assert.Equal(80f, PlayerPrefs.GetFloat("StateHunger"));
        Assert.Equal(80f, PlayerStateManager.instance.PlayerValueHunger);
    }

    [Fact]
    public void AFullPetRefusesFoodButTakesTheHungrySyrupAndFeedingWaitsTwoSeconds()
    {
        // At 100 every stat starts full, so food is refused.
        StartHome(2, 100);
        var pet = Go(Kitchen).GetComponentInChildren<PlayerAniController>().GetComponent<Animator>();
        var cake = PutFood("Cake");
        var start = cake.position;
        Tap(cake);
        Run("wait 1");
        Assert.True(pet.GetCurrentAnimatorStateInfo(0).IsName("Full"));
        // The refused cake snaps back to where it was placed and keeps its stock of 1.
        Drag(cake, Go(Kitchen + "/MouthZone").transform);
        Run("wait 1");
        Assert.True(cake != null);
        Assert.Equal(start, cake.position);
        Assert.Equal(100f, PlayerPrefsKey.GetStateHungerData());
        Assert.Equal(1, PlayerPrefsKey.GetCurrentFoodNum("Cake"));

        // The hungry syrup works the other way, taking hunger from 100 to 70.
        Tap(PutFood("SyrupHungry"));
        Run("wait 1.5");
        Assert.Equal(70f, PlayerPrefsKey.GetStateHungerData());

        // A species that reaches for food with its hands: after a feed, taps wait two seconds.
        var hands = Go(Kitchen + "/InteractionSystem").GetComponent<InteractionSystem>();
        var first = PutFood("Cake").GetComponent<ClickFoodTrigger>();
        // With ClickIsMove off, the tap starts a hand reach. The right hand holds the food within
        // 0.1 s and the left hand by 0.6 s.
        first.ClickIsMove = false;
        Tap(first.transform);
        Run("wait 0.1");
        Assert.Equal(first.GetComponent<InteractionObject>(), hands.GetInteractionObject(FullBodyBipedEffector.RightHand));
        Run("wait 0.5");
        Assert.Equal(first.GetComponent<InteractionObject>(), hands.GetInteractionObject(FullBodyBipedEffector.LeftHand));
        UnityEngine.Object.Destroy(first.gameObject);
        var second = PutFood("Burrito").GetComponent<ClickFoodTrigger>();
        second.ClickIsMove = false;
        // This tap comes about 0.6 s after the first feed, so the right hand stays free.
        Tap(second.transform);
        Run("wait 0.1");
        Assert.NotEqual(second.GetComponent<InteractionObject>(), hands.GetInteractionObject(FullBodyBipedEffector.RightHand));
        // After 1.4 s more, roughly 2.1 s have passed since the first feed, past the two-second
        // wait, so the next tap is taken.
        Run("wait 1.4");
        Tap(second.transform);
        Run("wait 0.1");
        Assert.Equal(second.GetComponent<InteractionObject>(), hands.GetInteractionObject(FullBodyBipedEffector.RightHand));
    }

    [Fact]
    public void StarterFoodsAreGrantedOnceOnTheFirstInstallOnly()
    {
        // A fresh start grants one each of the three starter foods.
        StartHome(2);
        foreach (var food in new[] { "Cake", "Chocolatecake", "Burrito" }) Assert.Equal(1, PlayerPrefsKey.GetCurrentFoodNum(food));
        Tap(PutFood("Cake"));
        Run("wait 1.5");
        Assert.Equal(0, PlayerPrefsKey.GetCurrentFoodNum("Cake"));
        // After a restart the eaten cake stays at 0 instead of being granted again, while the
        // untouched burrito keeps its 1.
        Restart(2);
        Assert.Equal(0, PlayerPrefsKey.GetCurrentFoodNum("Cake"));
        Assert.Equal(1, PlayerPrefsKey.GetCurrentFoodNum("Burrito"));
    }

    [Fact]
    public void TheBedOrLampTogglesTheSavedSleepWhichThenRisesAndTheSyrupFillsIt()
    {
        // One energy syrup is kept for the sleep button at the end.
        PlayerPrefsKey.AddCurrentFood("SyrupEnergy", 1, 5f);
        StartHome(3);
        var eye = Go("BedRoomCamera1").GetComponentInChildren<PlayerSleepControl>().EyeRender;
        // The camera's PhysicsRaycaster hits the pet too: the pointer is over an object (IsMouseOverUGUI), so the pet takes no tap.
        var pet = Go("BedRoomCamera1").GetComponentInChildren<PlayerAniController>();
        // A tap on the head leaves the pet idle, and the second eye material stays the awake one.
        Tap(pet.HeadPos);
        Run("wait 0.3");
        Assert.True(InState(pet, "Idle"));
        Assert.Equal("Eye_1", eye.sharedMaterials[1].name);
        // The bed sets the saved sleep flag, shows the Zzz object and swaps the eye material to
        // the sleeping one.
        Tap(Go("BedRoomCamera1/Bed").transform);
        Run("wait 0.2");
        Assert.True(PlayerPrefsKey.GetStatePLayerIsSleepData());
        Assert.True(Active("BedRoomCamera1/Zzz"));
        Assert.Equal("Eye_Sleep", eye.sharedMaterials[1].name);
        // One asleep minute takes sleep from 50 to 51 and happiness from 50 to 49.7.
        Run("wait 60");
        Assert.Equal(51f, PlayerPrefsKey.GetStateSleepData(), 3);
        Assert.Equal(49.7f, PlayerPrefsKey.GetStateHappyData(), 3);

        // The lamp clears the same flag, so the bed and the lamp both toggle one state.
        Tap(Go("BedRoomCamera1/Lamp").transform);
        Run("wait 0.2");
        Assert.False(PlayerPrefsKey.GetStatePLayerIsSleepData());
        Assert.False(Active("BedRoomCamera1/Zzz"));
        Assert.Equal("Eye_1", eye.sharedMaterials[1].name);
        // One awake minute drops sleep by 3, from 51 to 48.
        Run("wait 60");
        Assert.Equal(48f, PlayerPrefsKey.GetStateSleepData(), 3);

        // The button spends the only energy syrup to fill sleep to 100, then hides because none
        // are left.
        Click("UIRoot/HUD/ButtonSleepFood");
        Assert.Equal(100f, PlayerPrefsKey.GetStateSleepData());
        Assert.Equal(0, PlayerPrefsKey.GetCurrentFoodNum("SyrupEnergy"));
        Assert.False(Active("UIRoot/HUD/ButtonSleepFood"));
    }

    const string Bath = "BathCamera";

    [Fact]
    public void AtCleanNinetyOrLessThePetVisitsTheToiletAndCleanRises()
    {
        // A clean value of 50 is at or under 90, so the pet sets off for the toilet unprompted.
        StartHome(5, 50);
        var pet = Go(Bath).GetComponentInChildren<PlayerAniController>();
        var animator = pet.GetComponent<Animator>();
        // Timeline: walking by 2 s, at PeePos with the door closed by 6 s, in the Pee state by 7
        // s, then back at StandPos with the door open by 15 s.
        Run("wait 2");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Run("wait 4");
        Assert.Equal(Go(Bath + "/PeePos").transform.position, pet.transform.position);
        Assert.True(Go(Bath + "/ToiletDoor").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Closed"));
        Run("wait 1");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Pee"));
        Run("wait 8");
        // 0.01 a frame for the 7.5 s on the toilet.
        Assert.InRange(PlayerPrefsKey.GetStateCleanData(), 52.2f, 52.3f);
        Assert.Equal(Go(Bath + "/StandPos").transform.position, pet.transform.position);
        Assert.True(Go(Bath + "/ToiletDoor").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Opened"));

        // Leaving during the next walk and coming back clean: the sponge soaps again.
        Click("UIRoot/HUD/ButtonLivingRoom");
        // Leaving and returning mid-walk checks that the bath resumes sensibly.
        Click("UIRoot/HUD/ButtonBath");
        Run("wait 3");
        Click("UIRoot/HUD/ButtonLivingRoom");
        // The lowered clean value is set while the bath is out of view.
        PlayerStateManager.instance.ChangeValueClean(45);
        Click("UIRoot/HUD/ButtonBath");
        // The drag target sits 0.2 to the side of and 0.8 above the WashBody point, so the sponge
        // lands on the pet's body.
        var onBody = OnScreen(pet.transform.Find("WashBody").position + new Vector3(0.2f, 0.8f, 0));
        Mouse("down", ScreenOf(Go(Bath + "/Sponge").transform));
        Mouse("move", onBody);
        Run("wait 0.2");
        Mouse("up", onBody);
        Assert.Equal(100f, PlayerPrefsKey.GetStateCleanData());
    }

    [Fact]
    public void TheSpongeSoapsBubblesRaisingCleanTheShowerPopsThemAndTapsAimThePet()
    {
        // Starting at 95, above the toilet threshold, keeps the pet still for the washing steps.
        StartHome(5, 95);
        var pet = Go(Bath).GetComponentInChildren<PlayerAniController>();
        // Counts only direct children of the pet whose names start with "Bubble".
        Func<int> bubbles = () => { int n = 0; foreach (Transform t in pet.transform) if (t.name.StartsWith("Bubble")) n++; return n; };
        var body = Go(Bath).GetComponentInChildren<PlayerAniController>().transform.Find("WashBody");
        var onBody = OnScreen(body.position + new Vector3(0.2f, 0.8f, 0));
        // One soaping drag leaves 7 bubbles, raises clean to 100 and sends the sponge back to its
        // default spot.
        Mouse("down", ScreenOf(Go(Bath + "/Sponge").transform));
        Mouse("move", onBody);
        Run("wait 0.2");
        Mouse("up", onBody);
        Assert.Equal(7, bubbles());
        Assert.Equal(100f, PlayerPrefsKey.GetStateCleanData());
        Assert.Equal(Go(Bath + "/SpongeDefault").transform.position, Go(Bath + "/Sponge").transform.position);

        // Holding the shower over the body for 5 s pops every bubble shortly after release.
        Run("wait 2.5");
        Mouse("down", ScreenOf(Go(Bath + "/Shower").transform));
        Mouse("move", onBody);
        Run("wait 5");
        Mouse("up", onBody);
        Run("wait 0.1");
        Assert.Equal(0, bubbles());

        var aim = Go(Bath + "/AimTarget").GetComponent<AimClick>();
        Run("wait 1");
        var wall = OnScreen(Go(Bath + "/Wall").transform.position + new Vector3(1, 1, 0));
        // A tap on the wall switches the aim IK on, and about 3.5 s later it is off again.
        Run(FormattableString.Invariant($"tap {wall.x} {wall.y}"));
        Assert.True(aim.aimIK.enabled);
        Run("wait 0.5");
        Assert.InRange(aim.aimIK.solver.IKPosition.z, 234.5f, 235f);
        Run("wait 3");
        Assert.False(aim.aimIK.enabled);
        // A tap on the toilet sets the aim clip to ClickToilet and turns the aim back on.
        Tap(Go(Bath + "/Toilet").transform);
        Assert.Equal("ClickToilet", aim.AudioSet.clip.name);
        Assert.True(aim.aimIK.enabled);
    }

    /// <summary>
    /// Returns the name of the first attached child, or an empty string when the attach point holds
    /// nothing.
    /// </summary>
    static string First(Transform t) => t.childCount > 0 ? t.GetChild(0).name : "";

    [Fact]
    public void DressItemsBoughtAndChosenDressThePetAreSavedAndComeBackAfterARestart()
    {
        // Level 5 keeps the level-11 hat locked, and 100 coins exactly cover the cap, skin and eye
        // (50 + 30 + 20), leaving 0. The glasses therefore take no coins here.
        PlayerPrefsKey.SetGameCurrentLevelData(5);
        PlayerPrefsKey.AddGameCoins(100);
        StartHome(4);
        const string Items = "UIRoot/UIDressUp/Panel_Common/";
        var pet = Go("DressCamera").GetComponentInChildren<PlayerAniController>();
        var dress = pet.GetComponent<PlayerDressControl>();
        // The saved paths omit the "_Small" suffix that the spawned cap instance carries.
        Click(Items + "ButtonHat2");
        Click(Items + "ButtonHat3");
        Click(Items + "ButtonSkin2");
        Click(Items + "ButtonGlasses1");
        Click(Items + "ButtonEye2");
        Run("wait 0.1");
        Assert.Equal("Cap_Small(Clone)", First(dress.HatPoint));
        Assert.Equal("Round(Clone)", First(dress.GlassesPoint));
        Assert.Equal("Skin_2", dress.BodyRender.sharedMaterial.name);
        Assert.Equal("Eye_2", dress.EyeRender.sharedMaterials[1].name);
        // The hat at level 11 stays locked; the cap, skin and eye cost 50, 30 and 20 coins.
        Assert.Equal("Hat/Cap", PlayerPrefs.GetString("PlayerHat"));
        Assert.Equal("Skin/Skin_2", PlayerPrefs.GetString("PlayerSkin"));
        Assert.Equal("Glasses/Round", PlayerPrefs.GetString("PlayerGlasses"));
        Assert.Equal("Eye/Eye_2", PlayerPrefs.GetString("PlayerEye"));
        Assert.Equal(0, PlayerPrefsKey.GetGameCoins());
        // Skin_2 is chosen again after Skin1 with no coins left, and it still saves, so an owned
        // item is not charged twice.
        Click(Items + "ButtonSkin1");
        Click(Items + "ButtonSkin2");
        Assert.Equal("Skin/Skin_2", PlayerPrefs.GetString("PlayerSkin"));

        // A 50-pixel touch drag to the right turns the pet to a y angle of 310 degrees.
        Run("touch began 100 1100");
        Run("touch moved 150 1100");
        Run("touch ended 150 1100");
        Assert.Equal(310f, pet.transform.eulerAngles.y, 1);

        // The living room's pet rebuilds the hat, glasses, skin and eye from the saved strings
        // alone.
        Restart(1);
        var living = Go("LivingRoomCamera").GetComponentInChildren<PlayerDressControl>();
        Assert.Equal("Cap_Small(Clone)", First(living.HatPoint));
        Assert.Equal("Round(Clone)", First(living.GlassesPoint));
        Assert.Equal("Skin_2", living.BodyRender.sharedMaterial.name);
        Assert.Equal("Eye_2", living.EyeRender.sharedMaterials[1].name);
    }

    /// <summary>
    /// Searches under the room's Player child, including inactive objects, so a hidden pet is still
    /// found.
    /// </summary>
    static PlayerAniController PetIn(GameObject room) => room.transform.Find("Player").GetComponentInChildren<PlayerAniController>(true);

    [Fact]
    public void AtTheChangeLevelTheBirdGrowsInEveryRoomAndTheRoomsDriveTheNewModel()
    {
        // The experience is seeded just below the level boundary, so one cake lifts the level from
        // 10 to 11.
        PlayerPrefsKey.SetGameCurrentLevelData(10);
        PlayerPrefsKey.SetGameCurrentExpData(899.5f);
        StartHome(2);
        Tap(PutFood("Cake"));
        Run("wait 1.5");
        Assert.Equal(11, PlayerPrefsKey.GetGameCurrentLevelData());
        var hud = UIHUD.instance;
        // Each of the five rooms ends with exactly one pet under Player, so the old model is
        // replaced rather than joined, at body scale 1.25.
        foreach (var room in new[] { hud.kitchen_camera, hud.outdoor_camera, hud.livingroom_camera, hud.bedroom_camera1, hud.dress_camera })
        {
            Assert.Equal(1, room.transform.Find("Player").childCount);
            Assert.Equal("Bird_Middle(Clone)", PetIn(room).name);
            Assert.Equal(1.25f, PetIn(room).transform.Find("Body").localScale.x);
        }
        // The kitchen mouth, the outdoor UI and the hat reaction all point at the new model, and
        // the hat suffix becomes "_Middle".
        Assert.Same(PetIn(hud.kitchen_camera).GetComponent<Animator>(), MouseZoon.instance.PlayerAnimator);
        Assert.Same(PetIn(hud.outdoor_camera), UIOutDoor.instance.playerSet);
        var hats = (ReplacFurnitureReaction)Go("UIRoot/DressReactions/HatReaction").GetComponent<ReactionCollection>().reactions[0];
        Assert.Same(PetIn(hud.dress_camera).GetComponent<PlayerDressControl>().HatPoint.gameObject, hats.replacefurnitureparent[0]);
        Assert.Equal("_Middle", hats.AddHat);
        // The kitchen's camera keeps its place through the swap: the next food is eaten too.
        Tap(PutFood("Burrito"));
        // The cake took hunger from 50 to 60, and the burrito adds 20 to reach 80.
        Run("wait 1.5");
        Assert.Equal(80f, PlayerPrefsKey.GetStateHungerData());

        Click("UIRoot/HUD/ButtonLivingRoom");
        Run("wait 2");
        var living = PetIn(hud.livingroom_camera);
        Assert.Same(living, UILivingRoom.instance.playerSet);
        // The living room's action button drives the new model's animator, setting ActionType to
        // 2.
        Click("UIRoot/UILivingRoom/Panel_Common/ButtonAction2");
        Assert.Equal(2, living.GetComponent<Animator>().GetInteger("ActionType"));

        // After a restart the grown model is loaded from the save, not only after the level change
        // itself.
        Restart(3);
        Assert.Equal("Bird_Middle(Clone)", PetIn(UIHUD.instance.bedroom_camera1).name);
        Assert.Equal("Bird_Middle(Clone)", PetIn(UIHUD.instance.outdoor_camera).name);

        // The dress room's breed preview puts on a breed's hats and glasses, and the plain dog's again.
        Restart(4);
        var set = UnityEngine.Object.FindObjectOfType<PlayerChangeSet>();
        hats = (ReplacFurnitureReaction)Go("UIRoot/DressReactions/HatReaction").GetComponent<ReactionCollection>().reactions[0];
        var glasses = (ReplacFurnitureReaction)Go("UIRoot/DressReactions/GlassesReaction").GetComponent<ReactionCollection>().reactions[0];
        // A breed name sets "_BullDog" as both the hat and glasses suffix, and an empty breed with
        // the plain skin clears both back to "".
        set.ChangePlayerDogDresss("BullDog", "");
        Assert.Equal(("_BullDog", "_BullDog"), (hats.AddHat, glasses.AddGlasses));
        set.ChangePlayerDogDresss("", "Skin/Skin_1");
        Assert.Equal(("", ""), (hats.AddHat, glasses.AddGlasses));
    }
}
