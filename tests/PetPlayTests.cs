// Pet play in the home scene: the dog's toys, the animals' action walks and flights, behaviour tasks, dragging, faces, sounds, camera shake.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Kind = PlayerAniController.PlayerType;

public class PetPlayTests : GameTest, IDisposable
{
    const string Buttons = "UIRoot/UIOutDoor/Panel_Common/";

    public PetPlayTests()
    {
        PlayerPrefsKey.changeRoomNumber = 0;
        PlayerPrefsKey.changeRoomShowAdsNumber = 0;
        PlayerPrefsKey.IsUpGrade = false;
        Advertisement.TestReady = false;
        Advertisement.TestResult = ShowResult.Failed;
    }

    // The pet app chosen for a test is the test's own: the next test starts from the scene's pet.
    public new void Dispose()
    {
        MainPlay.Pet = null;
        Advertisement.TestReady = false;
        Advertisement.TestResult = ShowResult.Failed;
        base.Dispose();
    }

    static GameObject Go(string path) => GameObject.Find(path);
    static bool Shown(string path) => Go(path) != null;
    static T At<T>(string path) where T : Component => Go(path).GetComponent<T>();
    static Animator Anim(Component c) => c.GetComponent<Animator>();
    static bool InState(Component c, string state) => Anim(c).GetCurrentAnimatorStateInfo(0).IsName(state);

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
        MainPlay.Pet = kind;
        SetStats(happy);
        StartAt("Main");
        Run("wait 2");
        return UnityEngine.Object.FindObjectOfType<PlayerAniController>();
    }

    static void LivingRoom()
    {
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("wait 2");
    }

    static Vector2 OnScreen(Vector3 world, Camera camera = null)
    {
        var p = (camera ?? Camera.main).WorldToScreenPoint(world);
        return new Vector2(p.x, p.y);
    }

    static void Mouse(string action, Vector2 p) => Run(FormattableString.Invariant($"mouse {action} {p.x} {p.y}"));
    static void Tap(Vector2 p) { Mouse("down", p); Mouse("up", p); }

    static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Step();
        Assert.True(done());
    }

    static bool ItemButtonsShown() => Shown(Buttons + "ButtonAction1") && Shown(Buttons + "ButtonAction5") && Shown(Buttons + "Ball");

    // ---------- the dog's toys (outdoor buttons 1-5) ----------

    [Fact]
    public void TheDogFetchesTheThrownFrisbeeAndBringsItBack()
    {
        var dog = Home(Kind.Dog);
        var fetch = dog.GetComponent<MoveItemFrisBee>();
        var frisbee = fetch.FrisBee;
        Run("click " + Buttons + "ButtonAction1");
        Assert.False(ItemButtonsShown());
        Assert.True(frisbee.gameObject.activeSelf);
        Assert.True(Anim(dog).GetBool("Run"));
        WaitUntil(() => !frisbee.gameObject.activeSelf, 4);
        Assert.True(fetch.MouthFrisBee.activeSelf);
        Assert.True(Vector3.Distance(dog.transform.position, frisbee.position) < 1.5f);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) > 2);

        WaitUntil(() => frisbee.gameObject.activeSelf, 5);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) < 0.4f);
        Assert.False(fetch.MouthFrisBee.activeSelf);
        Run("wait 1.1");
        Assert.False(frisbee.gameObject.activeSelf);
        Assert.True(ItemButtonsShown());
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, dog.repeatSet.currentState);
        Assert.Equal(55f, PlayerPrefsKey.GetStateHappyData(), 3);
    }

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
            Run("wait 0.5");
            Assert.True(Vector3.Distance(bone.position, toy.BonePos.position) > 0.5f);
            WaitUntil(() => !bone.gameObject.activeSelf, 2.5f);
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
                Run("wait 3.9");
                Assert.False(ItemButtonsShown());
            }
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

        var ground = dog.PlayerPos.position + new Vector3(1, 0, 2);
        float before = Vector3.Distance(tornado.transform.position, ground);
        Tap(OnScreen(ground));
        Assert.Equal(ground.x, Go("OutDoor/CameraOutDoor/ClickCircle").transform.position.x, 1);
        Run("wait 3");
        Assert.True(Vector3.Distance(tornado.transform.position, ground) < before - 1);
        Assert.True(Vector3.Distance(dog.transform.position, dog.PlayerPos.position) > 1);
        // 0.01 of 40 a frame (a repeat runs once a frame at most): some 93 frames in.
        Assert.InRange(bar.value, 0.975f, 0.978f);

        WaitUntil(() => !tornado.activeSelf, 140);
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
        Run("click " + Buttons + "ButtonAction4");
        Assert.True(camera.activeSelf);
        var main = Go("OutDoor/CameraOutDoor/CameraRig/CameraOut").GetComponent<Camera>();
        Assert.False(main.enabled);
        Run("wait 2.1");
        Assert.Equal(toy.TargetCameraPos.position, camera.transform.position);

        var cam = camera.GetComponent<Camera>();
        Tap(OnScreen(ball.transform.position, cam));
        Run("wait 1");
        Assert.True(ball.transform.position.z < -76 && ball.transform.position.y > 1);
        var bar = At<UIProgressBar>(Buttons + "Drag/Progress");
        Assert.InRange(bar.value, 0.99f, 0.995f);

        // It lands by the dog, comes back, and is hit again as it drops into the near band.
        WaitUntil(() => ball.transform.position.z > -75.5f, 6);
        Assert.True(toy.Circle.activeSelf);
        Tap(OnScreen(ball.transform.position, cam));
        Run("wait 0.5");
        Assert.True(ball.transform.position.z < -76);
        Assert.True(Anim(dog).GetBool("Run"));

        // Missed on its next return: the dog goes home, the camera comes back and the buttons show.
        WaitUntil(() => !ball.activeSelf, 8);
        WaitUntil(() => !camera.activeSelf, 4);
        Assert.True(main.enabled);
        Assert.True(ItemButtonsShown());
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
            happy += Math.Max(0, 5 - i);
            Assert.Equal(happy, PlayerPrefsKey.GetStateHappyData(), 3);
            Assert.True(Shown(Buttons + "ButtonAction5") || i > 0);
            Assert.False(Shown(Buttons + "ButtonAction1"));
            Run("wait 1.2");
        }
        Assert.True(effects.childCount >= 6);
        Assert.Contains(effects.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("LightingEffect"));
        WaitUntil(ItemButtonsShown, 40);
        Assert.False(Go(Buttons + "Drag/Progress"));
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, dog.repeatSet.currentState);
    }
}
