// Pet play in the home scene: the dog's toys, the animals' action walks and flights, behaviour tasks, dragging, faces, sounds, camera shake.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Kind = PlayerAniController.PlayerType;

/// <summary>
/// Every test here drives the home scene through GameTest's helpers. xUnit makes a new instance per
/// test, so the constructor and Dispose run around each one. Because the class lists IDisposable
/// itself, the interface maps to the Dispose declared here rather than to GameTest's.
/// </summary>
public class PetPlayTests : GameTest, IDisposable
{
    /// <summary>
    /// Path prefix of the outdoor common panel; button and child names are appended to it, as in
    /// Buttons + "ButtonAction1".
    /// </summary>
    const string Buttons = "UIRoot/UIOutDoor/Panel_Common/";

    /// <summary>
    /// Each test starts from a reset home with no supplied microphone input; a test that needs
    /// voice supplies it itself through the "mic" command.
    /// </summary>
    public PetPlayTests()
    {
        ResetHome();
        Microphone.SuppliedSamples = null;
    }

    // The pet app chosen for a test is the test's own: the next test starts from the scene's pet.
    public new void Dispose()
    {
        // Null lets the next StartAt open with the scene's own pet, which is how the tests that
        // never set a pet get the bird.
        MainPlay.Pet = null;
        // The advert switches go back to not ready and a failed result. Rewarded unlocks then stay
        // shut unless a test sets Ready and Finished itself.
        Advertisement.TestReady = false;
        Advertisement.TestResult = ShowResult.Failed;
        Microphone.SuppliedSamples = null;
        // Dispose here hides GameTest's with new, so the base cleanup runs only through this
        // explicit call; it comes last so the statics above are cleared first.
        base.Dispose();
    }

    /// <summary>
    /// Looks the object up by hierarchy path and takes its first component of type T, for example
    /// the UIProgressBar under Drag/Progress.
    /// </summary>
    static T At<T>(string path) where T : Component => Go(path).GetComponent<T>();
    static Animator Anim(Component c) => c.GetComponent<Animator>();

    /// <summary>
    /// Writes all five stats before a scene starts. Intelligence and clean stay at 50; the mood
    /// test shows those two never change the face, while hunger, sleep and happy do at 30 or below.
    /// With the default 50s no need starts low.
    /// </summary>
    static void SetStats(float happy, float hunger = 50, float sleep = 50)
    {
        PlayerPrefsKey.SetStateHappyData(happy);
        PlayerPrefsKey.SetStateIntelligenceData(50);
        PlayerPrefsKey.SetStateHungerData(hunger);
        PlayerPrefsKey.SetStateCleanData(50);
        PlayerPrefsKey.SetStateSleepData(sleep);
    }

    // The home scene of a pet app, two seconds after it opens outdoors.
    static PlayerAniController Home(Kind? kind, float happy = 50)
    {
        // The pet and the stats are set before StartAt so the scene opens with them; a null kind
        // keeps the scene's own pet.
        MainPlay.Pet = kind;
        SetStats(happy);
        StartAt("Main");
        Run("wait 2");
        // The first PlayerAniController found is taken as the pet; after a room change the tests
        // look it up again rather than keep this one.
        return UnityEngine.Object.FindObjectOfType<PlayerAniController>();
    }

    /// <summary>
    /// Switches to the living room and lets two seconds pass before the caller looks anything up
    /// there.
    /// </summary>
    static void LivingRoom()
    {
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("wait 2");
    }

    /// <summary>
    /// A press and release at one screen point with no frame in between and no movement.
    /// </summary>
    static void Tap(Vector2 p) { Mouse("down", p); Mouse("up", p); }

    /// <summary>
    /// Steps one frame at a time, adding each frame's delta, until the condition holds or the
    /// budget is spent. At 1/60 s a frame a budget of 4 is about 240 steps. The condition is
    /// checked before each step, so if it already holds no frame runs. The closing assert fails the
    /// test on a timeout.
    /// </summary>
    static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Step();
        Assert.True(done());
    }

    /// <summary>
    /// The toy session counts as over when the first and fifth action buttons and the Ball button
    /// all show again; every toy hides them while it runs.
    /// </summary>
    static bool ItemButtonsShown() => Shown(Buttons + "ButtonAction1") && Shown(Buttons + "ButtonAction5") && Shown(Buttons + "Ball");

    // ---------- the dog's toys (outdoor buttons 1-5) ----------

    [Fact]
    public void TheDogFetchesTheThrownFrisbeeAndBringsItBack()
    {
        // Action one hides the buttons, shows the frisbee and sets the dog running at once, with
        // no frame stepped.
        var dog = Home(Kind.Dog);
        var fetch = dog.GetComponent<MoveItemFrisBee>();
        var frisbee = fetch.FrisBee;
        Run("click " + Buttons + "ButtonAction1");
        Assert.False(ItemButtonsShown());
        Assert.True(frisbee.gameObject.activeSelf);
        Assert.True(Anim(dog).GetBool("Run"));
        // The frisbee hides when it is caught. The dog then has the mouth copy, is within 1.5 of
        // the frisbee's spot and is more than 2 from home, so the catch happens away from home.
        WaitUntil(() => !frisbee.gameObject.activeSelf, 4);
        Assert.True(fetch.MouthFrisBee.activeSelf);
        Assert.True(Vector3.Distance(dog.transform.position, frisbee.position) < 1.5f);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) > 2);

        // The frisbee shows again when it is dropped at home, by then the dog is within 0.4 of its
        // spot. It hides again within 1.1 s, and only then do the buttons come back.
        WaitUntil(() => frisbee.gameObject.activeSelf, 5);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) < 0.4f);
        Assert.False(fetch.MouthFrisBee.activeSelf);
        Run("wait 1.1");
        Assert.False(frisbee.gameObject.activeSelf);
        Assert.True(ItemButtonsShown());
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, dog.repeatSet.currentState);
        // One fetch adds 5 happiness: 50 becomes 55, compared to three decimal places.
        Assert.Equal(55f, PlayerPrefsKey.GetStateHappyData(), 3);
    }

    /// <summary>
    /// The bone's ending varies between sessions, so up to six are played until both the carried
    /// and the eaten path have been seen. If one path never comes, the loop stops at six and the
    /// final assert fails rather than looping on.
    /// </summary>
    [Fact]
    public void TheBoneComesAlongOneOfTwoPathsToBeEatenOrCarriedAndTossed()
    {
        var dog = Home(Kind.Dog);
        var toy = dog.GetComponent<MoveItemBone>();
        var bone = toy.Bone;
        var mouth = toy.MouseBone;
        bool carried = false, eaten = false;
        for (int session = 0; session < 6 && !(carried && eaten); session++)
        {
            Run("click " + Buttons + "ButtonAction2");
            Assert.False(ItemButtonsShown());
            Assert.True(bone.gameObject.activeSelf);
            // Half a second after the click the bone is more than 0.5 from BonePos, so it has been
            // thrown and is moving.
            Run("wait 0.5");
            Assert.True(Vector3.Distance(bone.position, toy.BonePos.position) > 0.5f);
            WaitUntil(() => !bone.gameObject.activeSelf, 2.5f);
            // The mouth bone showing is what tells the carried path from the eaten one.
            if (mouth.activeSelf)
            {
                carried = true;
                WaitUntil(() => bone.gameObject.activeSelf, 1.5f);
                Assert.False(mouth.activeSelf);
                Run("wait 1.1");
                Assert.False(bone.gameObject.activeSelf);
            }
            else
            {
                eaten = true;
                // On the eaten path the buttons stay hidden 3.9 s longer before they may return.
                Run("wait 3.9");
                Assert.False(ItemButtonsShown());
            }
            // Both paths end with the buttons back within 1.5 s and the bone hidden.
            WaitUntil(ItemButtonsShown, 1.5f);
            Assert.False(bone.gameObject.activeSelf);
        }
        Assert.True(carried && eaten);
    }

    [Fact]
    public void TapsSteerTheTornadoTheDogFleesAndTheFortySecondBarEndsTheSession()
    {
        var dog = Home(Kind.Dog);
        var tornado = dog.GetComponent<MoveItemTornado>().Tornado.gameObject;
        Run("click " + Buttons + "ButtonAction3");
        var bar = At<UIProgressBar>(Buttons + "Drag/Progress");
        Assert.True(tornado.activeSelf);
        Assert.False(ItemButtonsShown());

        // The tap target sits 1 right and 2 ahead of the home spot on the ground plane.
        var ground = dog.PlayerPos.position + new Vector3(1, 0, 2);
        float before = Vector3.Distance(tornado.transform.position, ground);
        Tap(OnScreen(ground));
        // The click marker lands at the tapped ground point, checked on x to one decimal place.
        Assert.Equal(ground.x, Go("OutDoor/CameraOutDoor/ClickCircle").transform.position.x, 1);
        Run("wait 3");
        // After 3 s the tornado is more than one unit closer to the target than it was, and the
        // dog has run more than 1 from home.
        Assert.True(Vector3.Distance(tornado.transform.position, ground) < before - 1);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) > 1);
        // 40 s of game time, though a repeat runs once a frame at most: some 3.07 s in.
        Assert.InRange(bar.value, 0.92f, 0.925f);

        // The tornado hides within forty seconds and the bar goes with it. The dog may then take
        // up to twenty seconds to return within 0.4 of home, and the buttons show.
        WaitUntil(() => !tornado.activeSelf, 40);
        Assert.False(bar.gameObject.activeSelf);
        WaitUntil(ItemButtonsShown, 20);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) < 0.4f);
    }

    [Fact]
    public void TapsOnTheBallSendItBackInArcsUntilAMissEndsTheVolley()
    {
        var dog = Home(Kind.Dog);
        var toy = dog.GetComponent<MoveItemBall>();
        var ball = toy.Ball.gameObject;
        var camera = toy.TargetCamera.gameObject;
        // Action four swaps to the ball's own camera at once and switches the outdoor main camera
        // off.
        Run("click " + Buttons + "ButtonAction4");
        Assert.True(camera.activeSelf);
        var main = Go("OutDoor/CameraOutDoor/CameraRig/CameraOut").GetComponent<Camera>();
        Assert.False(main.enabled);
        // After 2.1 s the target camera sits exactly at TargetCameraPos.
        Run("wait 2.1");
        Assert.Equal(toy.TargetCameraPos.position, camera.transform.position);

        var cam = camera.GetComponent<Camera>();
        // Taps are projected through the target camera, since the main one is off while the volley
        // lasts.
        Tap(OnScreen(ball.transform.position, cam));
        Run("wait 1");
        // A second after a hit the ball is beyond z = -76 and higher than 1, so it is in an arc
        // away from the near side.
        Assert.True(ball.transform.position.z < -76 && ball.transform.position.y > 1);
        var bar = At<UIProgressBar>(Buttons + "Drag/Progress");
        // The bar is already counting: one second after the tap it reads between 0.97 and 0.976.
        Assert.InRange(bar.value, 0.97f, 0.976f);

        // It lands by the dog, comes back, and is hit again as it drops into the near band.
        WaitUntil(() => ball.transform.position.z > -75.5f, 6);
        // The circle marks the ball's return; a tap then sends it back past -76 and the dog runs.
        Assert.True(toy.Circle.activeSelf);
        Tap(OnScreen(ball.transform.position, cam));
        Run("wait 0.5");
        Assert.True(ball.transform.position.z < -76);
        Assert.True(Anim(dog).GetBool("Run"));

        // Missed on its next return: the dog goes home, the camera comes back and the buttons show.
        WaitUntil(() => !ball.activeSelf, 8);
        // The camera switches back up to four seconds after the ball hides, and the main camera is
        // on again.
        WaitUntil(() => !camera.activeSelf, 4);
        Assert.True(main.enabled);
        Assert.True(ItemButtonsShown());

        // The next round serves afresh, and leaving it for another room ends its countdown too.
        Run("click " + Buttons + "ButtonAction4");
        Run("wait 2.1");
        Tap(OnScreen(ball.transform.position, cam));
        Run("wait 1");
        Assert.True(ball.transform.position.z < -76 && ball.transform.position.y > 1);
        WaitUntil(() => ball.transform.position.z > -75.5f, 6);
        // The room is left while the served ball is returning. Forty seconds later the dog is not
        // running, so the countdown did not carry on in the other room.
        LivingRoom();
        Run("wait 40");
        Assert.False(Anim(dog).GetBool("Run"));
    }

    [Fact]
    public void LightningTapsDropBoltsNearTheDogAndRaiseHappinessLessEachTime()
    {
        var dog = Home(Kind.Dog);
        var effects = dog.GetComponent<MoveItemLighting>().EffectParent;
        float happy = 50;
        for (int i = 0; i < 6; i++)
        {
            Run("click " + Buttons + "ButtonAction5");
            // Each tap adds five less than the one before, never below zero: 50 becomes 55, 59,
            // 62, 64, 65, then stays at 65.
            happy += Math.Max(0, 5 - i);
            Assert.Equal(happy, PlayerPrefsKey.GetStateHappyData(), 3);
            // Button five must show right after the first tap; later taps may find it hidden.
            Assert.True(Shown(Buttons + "ButtonAction5") || i > 0);
            Assert.False(Shown(Buttons + "ButtonAction1"));
            // Taps are 1.2 s apart, and the other toys stay hidden throughout.
            Run("wait 1.2");
        }
        // At least one child per tap has been left under the effect parent, and at least one of
        // them is named LightingEffect.
        Assert.True(effects.childCount >= 6);
        Assert.Contains(effects.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("LightingEffect"));
        // Once the buttons return, the progress object is not found: Unity's bool conversion is
        // false for a missing or destroyed object.
        WaitUntil(ItemButtonsShown, 40);
        Assert.False(Go(Buttons + "Drag/Progress"));
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, dog.repeatSet.currentState);
    }

    // ---------- the animals' action walks and flights, and the entry prologues ----------

    [Fact]
    public void TheBirdFliesInAtEntryAndItsActionTwoFlightEndsBackAtIdle()
    {
        // There is no Home call and no pet set, so the default bird's entry flight can be seen
        // from half a second in instead of two.
        SetStats(50);
        StartAt("Main");
        Run("wait 0.5");
        var bird = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        Assert.True(Vector3.Distance(bird.transform.position, bird.PlayerPos.position) > 0.5f);
        Run("wait 1.2");
        // By 1.7 s the bird sits exactly at home with identity rotation; Assert.Equal on Vector3
        // uses Equals, which is exact.
        Assert.Equal(bird.PlayerPos.position, bird.transform.position);
        Assert.Equal(Quaternion.identity, bird.transform.rotation);

        Run("wait 0.5");
        Run("click " + Buttons + "ButtonAction2");
        Run("wait 1");
        // A second into action two the bird is higher than 1. About 4.1 s in, it is back exactly
        // at home and in Idle.
        Assert.True(bird.transform.position.y > 1);
        Run("wait 3.1");
        Assert.Equal(bird.PlayerPos.position, bird.transform.position);
        Assert.True(InState(bird, "Idle"));
    }

    [Fact]
    public void TheParrotsFourFlightsPlayTheirWaypointEffectsAndLandBackAtIdle()
    {
        var parrot = Home(Kind.Parrot);
        var one = parrot.GetComponent<MoveParrotOne>();
        Run("click " + Buttons + "ButtonAction1");
        // Flight one shows its effect within 2.5 s, and its collision effect 3.1 s later.
        WaitUntil(() => one.Effect.activeSelf, 2.5f);
        Run("wait 3.1");
        Assert.True(one.EffectCollision.activeSelf);
        // Unity's Vector3 == allows a tiny error, so these waits end at landing even if the
        // position is off by a rounding step.
        WaitUntil(() => parrot.transform.position == parrot.PlayerPos.position, 6);
        Assert.False(one.Effect.activeSelf);

        var two = parrot.GetComponent<MoveParrotTwo>();
        Run("click " + Buttons + "ButtonAction2");
        // The flying bool is set within the click itself, and CircleOne is still on when CircleTwo
        // appears.
        Assert.True(Anim(parrot).GetBool("Action2_flying"));
        WaitUntil(() => two.CircleTwo.activeSelf, 8);
        Assert.True(two.CircleOne.activeSelf);
        WaitUntil(() => parrot.transform.position == parrot.PlayerPos.position, 6);
        Assert.False(Anim(parrot).GetBool("Action2_flying"));
        Assert.False(two.CircleOne.activeSelf);

        var three = parrot.GetComponent<MoveParrotThree>();
        Run("click " + Buttons + "ButtonAction3");
        // Gliding turns on both trails; landing turns the left one off.
        WaitUntil(() => Anim(parrot).GetBool("Action3_glide"), 8);
        Assert.True(three.LeftTrail.activeSelf && three.RightTrail.activeSelf);
        WaitUntil(() => parrot.transform.position == parrot.PlayerPos.position, 8);
        Assert.False(three.LeftTrail.activeSelf);

        // Flight four lands halfway and walks the rest.
        Run("click " + Buttons + "ButtonAction4");
        Assert.True(Anim(parrot).GetBool("Action4_flying"));
        WaitUntil(() => Anim(parrot).GetBool("Action4_walking"), 8);
        Assert.False(Anim(parrot).GetBool("Action4_flying"));
        // Once walking starts the parrot stands still for 1.5 s before it walks home, and then the
        // walking bool clears.
        Vector3 paused = parrot.transform.position;
        Run("wait 1.5");
        Assert.Equal(paused, parrot.transform.position);
        WaitUntil(() => parrot.transform.position == parrot.PlayerPos.position, 8);
        Assert.False(Anim(parrot).GetBool("Action4_walking"));

        // Another action cuts flight four short: it lands for good, and a flight started so runs on.
        Run("click " + Buttons + "ButtonAction4");
        Run("wait 2");
        // Action five during flight four clears the flying bool at once, and within a second the
        // parrot is exactly home.
        Run("click " + Buttons + "ButtonAction5");
        Assert.False(Anim(parrot).GetBool("Action4_flying"));
        Run("wait 1");
        Assert.Equal(parrot.PlayerPos.position, parrot.transform.position);
        // Flight four is started again and action one is clicked 2 s in; flight one's effect still
        // comes, so the flight runs on.
        Run("click " + Buttons + "ButtonAction4");
        Run("wait 2");
        Run("click " + Buttons + "ButtonAction1");
        WaitUntil(() => one.Effect.activeSelf, 2.5f);

        // Sent walking by a tap on the ground, it leaves flight one there and goes.
        var spot = parrot.PlayerPos.position + new Vector3(2, 0, -3);
        Tap(OnScreen(spot));
        // The tap turns flight one's effect off at once.
        Assert.False(one.Effect.activeSelf);
        Run("wait 6");
        // Only x and z are compared, so the height the parrot walks at does not count; six seconds
        // bring it within 0.4 of the spot.
        Assert.True(Vector2.Distance(new Vector2(parrot.transform.position.x, parrot.transform.position.z), new Vector2(spot.x, spot.z)) < 0.4f);
        Assert.False(one.EffectCollision.activeSelf);
    }

    [Fact]
    public void TheUnicornWalksInFromItsStartPointAndEndsItsPrologueAtIdle()
    {
        // The pet is set and the scene started without Home's two-second wait, so the Prologue
        // bool can be read on the opening frame.
        MainPlay.Pet = Kind.Unicorn;
        SetStats(50);
        StartAt("Main");
        var unicorn = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        Assert.True(Anim(unicorn).GetBool("Prologue"));
        Run("wait 1");
        // At one second the unicorn is still more than 0.5 from home. By 2.2 s Prologue is off and
        // it stands exactly at home.
        Assert.True(Vector3.Distance(unicorn.transform.position, unicorn.PlayerPos.position) > 0.5f);
        Run("wait 1.2");
        Assert.False(Anim(unicorn).GetBool("Prologue"));
        Assert.Equal(unicorn.PlayerPos.position, unicorn.transform.position);
    }

    [Fact]
    public void TheChickOnThePuppyActsAndIsTouchedWithItAndItsEyeLayerTurnsOff()
    {
        var puppy = Home(Kind.PuppyAndChick);
        var chick = puppy.transform.Find("Chick").GetComponent<Animator>();
        // The eye layer is forced to full weight so the test can see action three drop it to zero.
        chick.SetLayerWeight(1, 1);
        Run("click " + Buttons + "ButtonAction3");
        Run("wait 0.1");
        // 0.1 s after the click the chick is in its action3 state. The 2.5 s wait lets the action
        // end before the belly is touched.
        Assert.True(chick.GetCurrentAnimatorStateInfo(0).IsName("action3"));
        Assert.Equal(0, chick.GetLayerWeight(1));
        Run("wait 2.5");
        Mouse("down", OnScreen(puppy.transform.Find("Belly").position));
        Mouse("up", OnScreen(puppy.transform.Find("Belly").position));
        // A belly touch on the puppy puts the chick into Touch with TouchType 2 in the same frame.
        Assert.True(chick.GetCurrentAnimatorStateInfo(0).IsName("Touch"));
        Assert.Equal(2, chick.GetInteger("TouchType"));
    }

    [Fact]
    public void ActionPropsShowForTheirTimeAndTheMousesCheeseMovesItThenBack()
    {
        var mouse = Home(Kind.Mouse);
        LivingRoom();
        // The controller is fetched again after the room change, since the living-room pet is the
        // one being tested.
        mouse = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        var props = Go("LivingRoomCamera/Props").transform;
        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction1");
        // Action one shows Blocks at once and Rain only after 0.6 s; both are hidden 3 s later.
        Assert.True(props.Find("Blocks").gameObject.activeSelf);
        Assert.False(props.Find("Rain").gameObject.activeSelf);
        Run("wait 0.6");
        Assert.True(props.Find("Rain").gameObject.activeSelf);
        Run("wait 3");
        Assert.False(props.Find("Rain").gameObject.activeSelf);
        Assert.False(props.Find("Blocks").gameObject.activeSelf);

        Run("wait 1");
        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction2");
        // Nine children right after action two and eight three seconds later, so one child of
        // Props goes away within that time; MirrorLaugh plays at 1.1 s.
        Assert.Equal(9, props.childCount);
        Run("wait 1.1");
        Assert.Equal("MirrorLaugh", mouse.AudioSet.clip.name);
        Run("wait 2");
        Assert.Equal(8, props.childCount);

        Run("wait 1");
        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction5");
        Run("wait 0.2");
        // 0.2 s after action five the cheese shows and the mouse stands exactly at CheesePos. Four
        // seconds on, the cheese is gone and the mouse is back at PlayerPos.
        Assert.True(props.Find("Cheese").gameObject.activeSelf);
        Assert.Equal(props.Find("CheesePos").position, mouse.transform.position);
        Run("wait 4");
        Assert.False(props.Find("Cheese").gameObject.activeSelf);
        Assert.Equal(mouse.PlayerPos.position, mouse.transform.position);

        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction4");
        Assert.True(props.Find("Apple").gameObject.activeSelf);
        Assert.True(props.Find("SmallBalls").gameObject.activeSelf);
        // Action three, clicked straight after four, shows Banana and hides four's Apple and
        // SmallBalls in the same frame.
        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction3");
        Assert.True(props.Find("Banana").gameObject.activeSelf);
        Assert.False(props.Find("Apple").gameObject.activeSelf);
        Assert.False(props.Find("SmallBalls").gameObject.activeSelf);

        // Meanwhile the owl has flown its first paths and blinked; the toy block took a colour.
        var owl = Go("LivingRoomCamera/Owl");
        // The owl's body child must be in the named blink state, and the owl must have moved off
        // the camera root's position.
        Assert.True(InState(owl.transform.Find("shenti"), "maotouying_zhayan_Animation"));
        Assert.NotEqual(Go("LivingRoomCamera").transform.position, owl.transform.position);
        // The block's material colour must no longer be white.
        Assert.NotEqual(Color.white, Go("LivingRoomCamera/ToyBlock").GetComponent<Renderer>().material.color);
    }

    // ---------- behaviour tasks ----------

    [Fact]
    public void AnUnhappyDogNowAndThenWalksOffToSulkAndComesBack()
    {
        // Happiness 20 is below the mood threshold of 30, which starts the sulk task in the living
        // room.
        Home(Kind.Dog, happy: 20);
        LivingRoom();
        var dog = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        // The sulk spot is read from PlayerSoundControl.MoveTarget.
        var spot = dog.GetComponent<PlayerSoundControl>().MoveTarget.position;
        // Within ten seconds the dog runs off, with its repeat state machine in Stop while it
        // goes.
        WaitUntil(() => Anim(dog).GetBool("Run"), 10);
        Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, dog.repeatSet.currentState);
        WaitUntil(() => InState(dog, "UnHappy"), 3);
        // The spot's y is replaced by the dog's own, so only the ground distance counts against
        // 0.4. The agent is off while it sulks there.
        Assert.True(Vector3.Distance(dog.transform.position, new Vector3(spot.x, dog.transform.position.y, spot.z)) < 0.4f);
        Assert.False(dog.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
        // Within five seconds it is exactly home, no longer running, and the state machine is in
        // PlayAction.
        WaitUntil(() => dog.transform.position == dog.PlayerPos.position, 5);
        Assert.False(Anim(dog).GetBool("Run"));
        Assert.Equal(RepeatStateMachine.AnimalsStates.PlayAction, dog.repeatSet.currentState);
    }

    [Fact]
    public void TheCatFollowsTheLaserDotWhereTheFloorIsPressedAtTheSpeedItsHungerAllows()
    {
        Home(Kind.Cat);
        // Hunger is lowered after the scene opens but before the room change, so the cat enters
        // the living room hungry.
        PlayerPrefsKey.SetStateHungerData(20);
        LivingRoom();
        var cat = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        var agent = cat.GetComponent<UnityEngine.AI.NavMeshAgent>();
        var dot = Go("LivingRoomCamera/LaserDot").transform;
        // The dot's resting position before any press; Unity's == on Vector3 allows a tiny error.
        Assert.True(new Vector3(-13.1f, 0.001f, -4.61f) == dot.position);

        var point = new Vector3(2, 0, 3);
        Mouse("down", OnScreen(point));
        Mouse("up", OnScreen(point));
        // The dot and the laser line's second point both go 0.1 above the pressed floor point.
        Assert.True(point + new Vector3(0, 0.1f, 0) == dot.position);
        Assert.True(point + new Vector3(0, 0.1f, 0) == Go("LivingRoomCamera/Laser").GetComponent<LineRenderer>().GetPosition(1));
        Run("wait 0.2");
        // At hunger 20 the agent speed is 1 and the cat walks. At 80 it is 4 and the cat runs, so
        // the run is given 3 s to finish where the walk was given 20.
        Assert.Equal(1f, agent.speed);
        Assert.True(Anim(cat).GetBool("Walk"));
        WaitUntil(() => !Anim(cat).GetBool("Walk"), 20);
        // Only x and z count against 0.3, since the point lies at y = 0.
        Assert.True(Vector3.Distance(new Vector3(cat.transform.position.x, 0, cat.transform.position.z), point) < 0.3f);

        // Fed, it follows the next dot at a run.
        PlayerPrefsKey.SetStateHungerData(80);
        point = new Vector3(-2, 0, 1);
        Mouse("down", OnScreen(point));
        Mouse("up", OnScreen(point));
        Run("wait 0.2");
        Assert.Equal(4f, agent.speed);
        Assert.True(Anim(cat).GetBool("Run"));
        WaitUntil(() => !Anim(cat).GetBool("Run"), 3);
        Assert.True(Vector3.Distance(new Vector3(cat.transform.position.x, 0, cat.transform.position.z), point) < 0.3f);
    }

    [Fact]
    public void OnceItsBallIsOutTheDogChasesItAndPunchesIt()
    {
        // Adverts are made ready and set to finish, so watching the video unlocks the ball.
        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Finished;
        var dog = Home(Kind.Dog);
        Assert.False(dog.Ball.activeSelf);
        // Four seconds after opening, the dog stands exactly at home before the ball is bought.
        Run("wait 2");
        Assert.Equal(dog.PlayerPos.position, dog.transform.position);
        // Ball button and then Watch bring the ball out in the same frame.
        Run("click " + Buttons + "Ball/ButtonBall");
        Run("click UIRoot/UIOutDoor/PanelUnlock/ButtonWatch");
        Assert.True(dog.Ball.activeSelf);
        Run("wait 0.2");
        Assert.True(Anim(dog).GetBool("Run"));
        // The chase runs at agent speed 6. The dog stops running when it punches and stands within
        // 1 of the ball on the ground.
        Assert.Equal(6f, dog.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        WaitUntil(() => InState(dog, "PunchR"), 3);
        Assert.False(Anim(dog).GetBool("Run"));
        var ball = dog.Ball.transform.position;
        Assert.True(Vector2.Distance(new Vector2(dog.transform.position.x, dog.transform.position.z), new Vector2(ball.x, ball.z)) < 1);
    }

    // ---------- dragging ----------

    [Fact]
    public void OnceUnlockedTheDogFollowsThePointerWhileTheDragButtonIsHeld()
    {
        // Adverts are ready and finish, so the drag unlock succeeds.
        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Finished;
        var dog = Home(Kind.Dog);
        int dragEvents = 0;
        // Counts DragEvent raisings to show a drag starts exactly once.
        dog.DragEvent += (sender, e) => dragEvents++;
        var drag = dog.GetComponent<DragPlayerAni>();
        // A first press before the unlock opens the unlock panel instead of a drag.
        Run("press " + Buttons + "Drag/ButtonDrag");
        Assert.True(Shown("UIRoot/UIOutDoor/PanelUnlockDrag"));
        Run("click UIRoot/UIOutDoor/PanelUnlockDrag/ButtonWatch");
        // The drag unlock writes HaveBuyBall = 1; the dragon and parrot unlocks are checked
        // through the same key.
        Assert.Equal(1, PlayerPrefs.GetInt("HaveBuyBall"));
        Assert.False(Shown("UIRoot/UIOutDoor/PanelUnlockDrag"));
        Assert.True(Shown(Buttons + "Drag/Light"));

        // Held, the button shows the guide; the finger slides onto the dog and takes it along.
        Run("press " + Buttons + "Drag/ButtonDrag");
        Assert.True(Shown(Buttons + "Drag/TouchGuide"));
        var start = dog.transform.position;
        var p = OnScreen(dog.transform.Find("Belly").position);
        // Pressing on the belly while the button is held enables DragPlayerAni, sets IsDrag,
        // raises one event, hides the guide and shows the select particle.
        Mouse("down", p);
        Assert.True(drag.enabled);
        Assert.True(dog.IsDrag);
        Assert.Equal(1, dragEvents);
        Assert.True(Anim(dog).GetBool("Drag"));
        Assert.False(Shown(Buttons + "Drag/TouchGuide"));
        Assert.True(Shown("OutDoor/CameraOutDoor/SelectParticle"));
        // A pointer move of 120 px right and 40 px up in this view takes the dog more than 1
        // toward +x and more than 1 toward -z within two seconds. Its height stays exactly the
        // same.
        Mouse("move", p + new Vector2(120, 40));
        Run("wait 2");
        Assert.True(dog.transform.position.x > start.x + 1);
        Assert.True(dog.transform.position.z < start.z - 1);
        Assert.Equal(start.y, dog.transform.position.y);
        // Lifting the pointer and then releasing the button turns all the drag flags and the
        // particle off.
        Mouse("up", p + new Vector2(120, 40));
        Run("press " + Buttons + "Drag/ButtonDrag up");
        Assert.False(drag.enabled);
        Assert.False(dog.IsDrag);
        Assert.False(Anim(dog).GetBool("Drag"));
        Assert.False(Shown("OutDoor/CameraOutDoor/SelectParticle"));
    }

    [Fact]
    public void TheCatWalksInAndOnItsActionAndHeldHalfASecondIsDraggedAsARagdollThatGetsUpAfterRelease()
    {
        // The cat is set without Home so its walk-in can be seen at one second.
        MainPlay.Pet = Kind.Cat;
        SetStats(50);
        StartAt("Main");
        Run("wait 1");
        var cat = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        Assert.True(Vector3.Distance(cat.transform.position, cat.PlayerPos.position) > 0.5f);
        // The walk ends exactly at home by 2.5 s. Action three then takes it more than 1 away, and
        // it is back within 3.5 s.
        WaitUntil(() => cat.transform.position == cat.PlayerPos.position, 1.5f);
        Run("wait 0.5");
        Run("click " + Buttons + "ButtonAction3");
        Run("wait 1");
        Assert.True(Vector3.Distance(cat.transform.position, cat.PlayerPos.position) > 1);
        WaitUntil(() => cat.transform.position == cat.PlayerPos.position, 3.5f);
        Run("wait 0.5");

        int dragEvents = 0;
        cat.DragEvent += (sender, e) => dragEvents++;
        var puppet = cat.GetComponent<RootMotion.Dynamics.BehaviourPuppet>();
        var spine = cat.transform.Find("Spine");
        var p = OnScreen(spine.position);
        // Holding on the spine starts no drag at 0.3 s but one by 0.6 s, so the hold threshold
        // lies between the two.
        Mouse("down", p);
        Run("wait 0.3");
        Assert.False(cat.IsDrag);
        Run("wait 0.3");
        Assert.True(cat.IsDrag);
        Assert.Equal(1, dragEvents);
        // While dragged, the cat's state machine is in Stop, the puppet is unpinned and the solver
        // runs 20 iterations.
        Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, cat.repeatSet.currentState);
        Assert.Equal(RootMotion.Dynamics.BehaviourPuppet.State.Unpinned, puppet.state);
        Assert.Equal(20, cat.GetComponent<RootMotion.Dynamics.PuppetMaster>().solverIterationCount);
        // Moving the pointer 150 px up lifts the spine above 1.5.
        Mouse("move", p + new Vector2(0, 150));
        Run("wait 1");
        Assert.True(spine.position.y > 1.5f);

        Mouse("up", p + new Vector2(0, 150));
        // The drag does not end on release: IsDrag stays true until the cat has got up a second
        // later. Then the puppet is back in Puppet state, mapping weight is 0 and the state is
        // Idle.
        Assert.True(cat.IsDrag);
        Run("wait 1");
        Assert.False(cat.IsDrag);
        Assert.Equal(RootMotion.Dynamics.BehaviourPuppet.State.Puppet, puppet.state);
        Assert.Equal(0, cat.GetComponent<RootMotion.Dynamics.PuppetMaster>().mappingWeight);
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, cat.repeatSet.currentState);

        // Let go and held again within the second: the first release's get-up does not end the new drag.
        p = OnScreen(spine.position);
        Mouse("down", p);
        // This 0.6 s hold starts drag two. The hold 0.2 s after its release starts drag three once
        // past the threshold, so the count reaches 3. The full mapping weight and Stop state show
        // the new drag outlived the first release's get-up.
        Run("wait 0.6");
        Mouse("up", p);
        Run("wait 0.2");
        Mouse("down", p);
        Run("wait 1.2");
        Assert.True(cat.IsDrag);
        Assert.Equal(3, dragEvents);
        Assert.Equal(1, cat.GetComponent<RootMotion.Dynamics.PuppetMaster>().mappingWeight);
        Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, cat.repeatSet.currentState);
    }

    // ---------- moods and sounds ----------

    [Fact]
    public void BodyTouchesPlayTheirSoundsInTurnAndHeadSoundsComeThroughTheSoundEvent()
    {
        // A null kind keeps the default bird. The extra second lets the entry flight end before
        // its belly is tapped.
        var bird = Home(null);
        Run("wait 1");
        var belly = OnScreen(bird.transform.Find("Belly").position);
        var heard = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 5; i++)
        {
            // Taps are 1.1 s apart, and the clip playing right after each tap is recorded.
            Tap(belly);
            heard.Add(bird.AudioSet.clip.name);
            Run("wait 1.1");
        }
        Assert.Equal(new[] { "BellyTouch1", "BellyTouch2", "BellyTouch3", "BellyTouch3", "BellyTouch1" }, heard);

        heard.Clear();
        for (int i = 0; i < 4; i++)
        {
            // HeadSound events come back to back with no wait, and each one sets the next head
            // clip in turn.
            Run("event OutDoorCamera/Player/Player HeadSound");
            heard.Add(bird.AudioSet.clip.name);
        }
        Assert.Equal(new[] { "HeadTouch2", "HeadTouch3", "HeadTouch3", "HeadTouch2" }, heard);
    }

    [Fact]
    public void TheFaceFollowsTheLowestNeedTimedFacesReturnToItSpeechPlaysRandomShapesAndEyesBlink()
    {
        var bird = Home(null);
        var eyes = bird.GetComponent<CrazyMinnow.SALSA.RandomEyes3D>();
        // The face changes within the stat setter's call, with no frame stepped: sleep 25 gives
        // Sad, and 60 gives Smile back.
        Assert.Equal("Smile", eyes.customShape);
        PlayerPrefsKey.SetStateSleepData(25);
        Assert.Equal("Sad", eyes.customShape);
        PlayerPrefsKey.SetStateSleepData(60);
        Assert.Equal("Smile", eyes.customShape);
        // A timed angry face holds for its one second and then returns to the mood face.
        Run("event OutDoorCamera/Player/Player AngryExpress 1");
        Assert.Equal("Angry", eyes.customShape);
        Run("wait 1");
        Assert.Equal("Smile", eyes.customShape);

        // Spoken to after a pat: a blend-shape face comes in over its time, and fades from where it is as the pet listens.
        var face = bird.BlendShapes;
        // The "mic" command supplies microphone samples; a head pat follows, and then a
        // blend-shape expression is called.
        Run("mic 0.6 1");
        Tap(OnScreen(bird.HeadPos.position));
        Run("event OutDoorCamera/Player/Player ExpressionCall 2");
        Run("wait 1.1");
        // Shape 2 is fully on after 1.1 s. Once the pet listens, it reads between 1 and 99, fading
        // from where it stood.
        Assert.Equal(100, face.GetBlendShapeWeight(2));
        WaitUntil(() => bird.repeatSet.currentState.Equals(RepeatStateMachine.AnimalsStates.Listen), 3);
        Assert.InRange(face.GetBlendShapeWeight(2), 1, 99);
        // While random shapes run, the custom shape is None. When they stop, the face is Smile
        // again and shape 2 is at 0.
        WaitUntil(() => eyes.randomCustomShapes, 4);
        Assert.Equal("None", eyes.customShape);
        WaitUntil(() => !eyes.randomCustomShapes, 6);
        Assert.Equal("Smile", eyes.customShape);
        Assert.Equal(0, face.GetBlendShapeWeight(2));

        // The eyes close now and then through their blend shape.
        float closed = 0;
        // Over 180 frames, shape 0 reaches 100 at least once and is back at 0 on the last frame.
        for (int i = 0; i < 180; i++) { Engine.Step(); closed = Math.Max(closed, face.GetBlendShapeWeight(0)); }
        Assert.Equal(100, closed);
        Assert.Equal(0, face.GetBlendShapeWeight(0));
    }

    [Fact]
    public void TheCatsSoundsAndFaceFollowItsStats()
    {
        // At happiness 20 the cat's skin texture is Sad, and a head tap plays CatUnhappy1.
        var cat = Home(Kind.Cat, happy: 20);
        Run("wait 1");
        var skin = cat.BlendShapes.material;
        Assert.Equal("Sad", skin.mainTexture.name);
        Tap(OnScreen(cat.HeadPos.position));
        Assert.Equal("CatUnhappy1", cat.AudioSet.clip.name);
        // HeadSound events go through Head1 and then Head2, one per event.
        Run("event OutDoor/CameraOutDoor/Player/Cat HeadSound");
        Assert.Equal("Head1", cat.AudioSet.clip.name);
        Run("wait 1.1");

        // Raising happiness to 80 swaps the texture to Common at once. The head tap now plays
        // CatHappy1.
        PlayerPrefsKey.SetStateHappyData(80);
        Assert.Equal("Common", skin.mainTexture.name);
        Tap(OnScreen(cat.HeadPos.position));
        Assert.Equal("CatHappy1", cat.AudioSet.clip.name);
        Run("event OutDoor/CameraOutDoor/Player/Cat HeadSound");
        Assert.Equal("Head2", cat.AudioSet.clip.name);
        Run("wait 1.1");
        // Hunger 10 makes a belly tap play CatHungry2 and turns the face Sad, even with happiness
        // at 80. HappyExpress then shows CloseEyes_1.
        PlayerPrefsKey.SetStateHungerData(10);
        Tap(OnScreen(cat.transform.Find("Belly").position));
        Assert.Equal("CatHungry2", cat.AudioSet.clip.name);
        Assert.Equal("Sad", skin.mainTexture.name);
        Run("event OutDoor/CameraOutDoor/Player/Cat HappyExpress 1");
        Assert.Equal("CloseEyes_1", skin.mainTexture.name);
    }

    // ---------- camera shake ----------

    [Fact]
    public void ShakeEventsMoveTheOutdoorAndLivingRoomCamerasAndPutThemBack()
    {
        Home(null);
        var outdoor = Go("OutDoorCamera/CameraRig/CameraOut").transform;
        // The rest position is taken before the event. Half a second in, the camera is more than
        // 0.01 away; 2.5 s in, it is within 0.001 of rest.
        Vector3 rest = outdoor.position;
        Run("event OutDoorCamera/Player/Player Shake");
        Run("wait 0.5");
        Assert.True(Vector3.Distance(outdoor.position, rest) > 0.01f);
        Run("wait 2");
        Assert.True(Vector3.Distance(outdoor.position, rest) < 0.001f);

        LivingRoom();
        var living = Go("LivingRoomCamera/CameraRig/CameraLiving").transform;
        // The living-room rig gets the same check from its own rest position.
        rest = living.position;
        Run("event LivingRoomCamera/Player/Player Shake");
        Run("wait 0.5");
        Assert.True(Vector3.Distance(living.position, rest) > 0.01f);
        Run("wait 2");
        Assert.True(Vector3.Distance(living.position, rest) < 0.001f);
    }

    // ---------- the dragon and the husky's puppy ----------

    [Fact]
    public void AfterAFinishedVideoTheDragonsTornadoSpinsItUpAndBackAndItsIdleEventsThrowFireAndThunder()
    {
        // Adverts are ready and finish, so watching unlocks the tornado.
        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Finished;
        var dragon = Home(Kind.Dragon);
        var tornado = Go("OutDoor/CameraOutDoor/Tornado").GetComponent<ParticleSystem>();
        // Before the unlock, the tornado button does not start the particle system.
        Run("click " + Buttons + "ButtonTornado");
        Assert.False(tornado.isPlaying);
        Run("click UIRoot/UIOutDoor/PanelUnlockTornado/ButtonWatch");
        // The unlock writes HaveBuyBall and hides the button's Point. The next click starts the
        // tornado.
        Assert.Equal(1, PlayerPrefs.GetInt("HaveBuyBall"));
        Assert.False(Shown(Buttons + "ButtonTornado/Point"));
        Run("click " + Buttons + "ButtonTornado");
        Assert.True(tornado.isPlaying);
        Run("wait 1.5");
        // At 1.5 s the dragon has turned off zero yaw; at 5.5 s it is higher than 10; at 8.5 s it
        // is exactly home.
        Assert.NotEqual(0f, dragon.transform.eulerAngles.y);
        Run("wait 4");
        Assert.True(dragon.transform.position.y > 10);
        Run("wait 3");
        Assert.Equal(dragon.PlayerPos.position, dragon.transform.position);

        Run("event OutDoor/CameraOutDoor/Player/Dragon IdleFire");
        // FireBall(Clone) is Unity's name for an instantiated copy of FireBall; it moves more than
        // 1 in half a second.
        var fire = Go("FireBall(Clone)");
        Vector3 from = fire.transform.position;
        Run("wait 0.5");
        Assert.True(Vector3.Distance(fire.transform.position, from) > 1);
        // IdleThunder plays the dragon's Thunder child particle and sets the Thunder clip.
        Run("event OutDoor/CameraOutDoor/Player/Dragon IdleThunder");
        Assert.True(Go("OutDoor/CameraOutDoor/Player/Dragon/Thunder").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("Thunder", dragon.AudioSet.clip.name);
    }

    [Fact]
    public void TheHuskysPuppyFollowsItsActionsAndWalksOffToSulkWhenUnhappy()
    {
        var husky = Home(Kind.HuskyDog);
        var puppy = Go("OutDoor/CameraOutDoor/Player/Puppy_Model2");
        Run("click " + Buttons + "ButtonAction2");
        // The husky's action two sets the puppy's ActionType to 2 at once. 0.2 s later the puppy
        // stands exactly at the husky's home spot.
        Assert.Equal(2, Anim(puppy.transform).GetInteger("ActionType"));
        Run("wait 0.2");
        Assert.Equal(husky.PlayerPos.position, puppy.transform.position);

        // Lowering happiness to 20 sends the puppy to its own MoveTarget.
        PlayerPrefsKey.SetStateHappyData(20);
        var spot = puppy.GetComponent<PlayerSoundControl>().MoveTarget.position;
        WaitUntil(() => InState(puppy.transform, "UnHappy"), 10);
        // Only x and z count; the puppy ends within 0.4 of the spot and, after the sulk, within
        // 0.4 of the husky's home.
        Assert.True(Vector2.Distance(new Vector2(puppy.transform.position.x, puppy.transform.position.z), new Vector2(spot.x, spot.z)) < 0.4f);
        WaitUntil(() => !Anim(puppy.transform).GetBool("Run") && !InState(puppy.transform, "UnHappy"), 5);
        Assert.True(Vector2.Distance(new Vector2(puppy.transform.position.x, puppy.transform.position.z), new Vector2(husky.PlayerPos.position.x, husky.PlayerPos.position.z)) < 0.4f);
    }

    // ---------- rules ----------

    [Fact]
    public void RewardedUnlocksStayShutUntilAVideoIsWatchedToTheEnd()
    {
        Advertisement.TestReady = true;
        // A skipped video leaves HaveBuyBall at 0 and the unlock panel open.
        Advertisement.TestResult = ShowResult.Skipped;
        var dog = Home(Kind.Dog);
        Run("press " + Buttons + "Drag/ButtonDrag");
        Run("click UIRoot/UIOutDoor/PanelUnlockDrag/ButtonWatch");
        Assert.Equal(0, PlayerPrefs.GetInt("HaveBuyBall"));
        Assert.True(Shown("UIRoot/UIOutDoor/PanelUnlockDrag"));
        // Holding on the belly for half a second without the drag button starts no drag. The
        // release that follows ends the press before the scene is restarted.
        Mouse("down", OnScreen(dog.transform.Find("Belly").position));
        Run("wait 0.5");
        Assert.False(dog.GetComponent<DragPlayerAni>().enabled);
        Assert.False(dog.IsDrag);
        Mouse("up", OnScreen(dog.transform.Find("Belly").position));

        // The parrot's magic effect: a failed video leaves it shut; a finished one opens it for good.
        Advertisement.TestResult = ShowResult.Failed;
        var parrot = Home(Kind.Parrot);
        var cracked = parrot.transform.parent.Find("CrackedGround").gameObject;
        // Magic before the unlock, then a failed Watch, then magic again: the cracked ground stays
        // hidden and HaveBuyBall is still 0.
        Run("click " + Buttons + "ButtonMagic");
        Run("click UIRoot/UIOutDoor/PanelUnlockMagic/ButtonWatch");
        Run("click " + Buttons + "ButtonMagic");
        Assert.False(cracked.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("HaveBuyBall"));
        // A finished video closes the panel, and magic then shows the cracked ground. Gas plays at
        // 2 s, and the ground hides by 8 s.
        Advertisement.TestResult = ShowResult.Finished;
        Run("click UIRoot/UIOutDoor/PanelUnlockMagic/ButtonWatch");
        Assert.False(Shown("UIRoot/UIOutDoor/PanelUnlockMagic"));
        Run("click " + Buttons + "ButtonMagic");
        Assert.True(cracked.activeSelf);
        Run("wait 2");
        Assert.Equal("Gas", parrot.AudioSet.clip.name);
        Run("wait 6");
        Assert.False(cracked.activeSelf);
        // Action one clicked straight after magic leaves the cracked ground hidden.
        Run("click " + Buttons + "ButtonMagic");
        Run("click " + Buttons + "ButtonAction1");
        Assert.False(cracked.activeSelf);
    }

    [Fact]
    public void TheMoodFaceIsSadWhileAnyNeedIsAtThirtyOrBelow()
    {
        var eyes = Home(null).GetComponent<CrazyMinnow.SALSA.RandomEyes3D>();
        // Each need is dropped to 30 and then set back to 31 before the next one is tried, so only
        // one need is low at a time. 30 gives Sad and 31 gives Smile.
        foreach (Action<float> need in new Action<float>[] { PlayerPrefsKey.SetStateHungerData, PlayerPrefsKey.SetStateSleepData, PlayerPrefsKey.SetStateHappyData })
        {
            need(30);
            Assert.Equal("Sad", eyes.customShape);
            need(31);
            Assert.Equal("Smile", eyes.customShape);
        }
        // Clean and intelligence at 0 leave the face Smile, so only the three needs above count.
        PlayerPrefsKey.SetStateCleanData(0);
        PlayerPrefsKey.SetStateIntelligenceData(0);
        Assert.Equal("Smile", eyes.customShape);
    }

    [Fact]
    public void TheSulkEndsAtOnceOutsideAnIdleStateAndWaitsForLowHappiness()
    {
        Home(Kind.Dog);
        LivingRoom();
        var dog = UnityEngine.Object.FindObjectOfType<PlayerAniController>();
        // At happiness 50 the dog is still exactly home after six seconds, so no sulk has run.
        Run("wait 6");
        Assert.Equal(dog.PlayerPos.position, dog.transform.position);

        // Unhappy, but busy in a state that is not idle: the task succeeds at once without a step.
        PlayerPrefsKey.SetStateHappyData(20);
        // The "anim" command forces the Action state. At happiness 20 the dog then stays home in
        // PlayAction for six seconds.
        Run("anim LivingRoomCamera/Player/Player Action");
        Run("wait 6");
        Assert.Equal(dog.PlayerPos.position, dog.transform.position);
        Assert.Equal(RepeatStateMachine.AnimalsStates.PlayAction, dog.repeatSet.currentState);
        // Back in Idle, the low happiness sends it off running within ten seconds.
        Run("anim LivingRoomCamera/Player/Player Idle");
        WaitUntil(() => Anim(dog).GetBool("Run"), 10);
    }

    [Fact]
    public void IdleVariantsPickTheFirstTypeMostOften()
    {
        var dog = Home(Kind.Dog);
        // The counts are indexed by IdleType, which must stay 0 to 2 or the increment throws.
        var seen = new int[3];
        bool inVariant = false;
        for (int frame = 0; frame < 1800; frame++)
        {
            Engine.Step();
            // Only the frame the dog enters IdleVariant is counted, so a variant lasting many
            // frames adds one.
            if (InState(dog, "IdleVariant") && !inVariant) seen[Anim(dog).GetInteger("IdleType")]++;
            inVariant = InState(dog, "IdleVariant");
        }
        // Type 0 must be seen most often and one of the others at least once; the counts are
        // printed when this fails.
        Assert.True(seen[0] > seen[1] && seen[0] > seen[2] && seen[1] + seen[2] > 0, string.Join(",", seen));
    }
}
