using System;
using System.Collections.Generic;
using System.IO;
using DeadMosquito.AndroidGoodies;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The pet's home scene ("Main"): HUD, needs, rooms, petting, level-up, naming, talk-back, screenshot, outdoor panel.
public class PetHomeTests : GameTest
{
    public PetHomeTests()
    {
        // The game's statics outlive a scene (as in Unity); each test starts them afresh.
        ResetHome();
        PlayerPrefsKey.PreviousTime = 0;
        UIPanelLevel.is_on = false;
        UIPanelLoadName.is_on = false;
        Microphone.SuppliedSamples = null;
        Application.OpenedURLs.Clear();
        AGShare.Calls.Clear();
    }

    static PlayerAniController Pet(string room) => Go(room + "/Player/Player").GetComponent<PlayerAniController>();
    static float Fill(string button, string bar = "SpriteProgress") => Go("UIRoot/HUD/" + button + "/" + bar).GetComponent<UISprite>().fillAmount;

    static void Tap(Vector2 p) => Run(FormattableString.Invariant($"tap {p.x} {p.y}"));

    static void Swipe(float fromX, float toX, float y = 300)
    {
        Run(FormattableString.Invariant($"mouse down {fromX} {y}"));
        Run(FormattableString.Invariant($"mouse up {toX} {y}"));
    }

    static void SetStats(float value)
    {
        PlayerPrefsKey.SetStateHappyData(value);
        PlayerPrefsKey.SetStateIntelligenceData(value);
        PlayerPrefsKey.SetStateHungerData(value);
        PlayerPrefsKey.SetStateCleanData(value);
        PlayerPrefsKey.SetStateSleepData(value);
    }

    // The exit time, stamped by the game's clock, moved back.
    static void ExitedAgo(TimeSpan ago)
    {
        // The game's clock stamps the base time first.
        PlayerPrefsKey.SaveExitTime();
        // ExitTime holds a tick count as text. Subtracting the span's ticks backdates the exit
        // without waiting.
        long ticks = long.Parse(PlayerPrefs.GetString("ExitTime"));
        PlayerPrefs.SetString("ExitTime", (ticks - ago.Ticks).ToString());
    }

    static void StartHome(float stats = 50)
    {
        SetStats(stats);
        StartAt("Main");
        Run("wait 2");
    }

    [Fact]
    public void StartUpShowsLevelExpNeedsCoinsAndTheSavedRoomAfterOfflineDecay()
    {
        PlayerPrefsKey.SetGameCurrentLevelData(3);
        PlayerPrefsKey.SetGameCurrentExpData(50);
        PlayerPrefsKey.AddGameCoins(120);
        PlayerPrefsKey.CurrentRoomNumber = 2;
        PlayerPrefsKey.SetStateHappyData(60);
        PlayerPrefsKey.SetStateCleanData(25);
        ExitedAgo(TimeSpan.FromMinutes(10));

        StartAt("Logo");
        // The logo scene hands over to Main within five seconds.
        Run("wait 5");
        Assert.Equal("Main", ActiveScene);
        Run("wait 3");

        Assert.Equal("3", Text("UIRoot/HUD/ButtonLevel/LabelLevel"));
        Assert.Equal(0.5f, Go("UIRoot/HUD/ButtonLevel/SpriteExp").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("120", Text("UIRoot/HUD/LabelCoin"));
        // Ten minutes offline at 0.3 a minute take happiness from 60 to 57, shown as 0.57. Clean
        // goes from 25 to 22, the bath's 0.22.
        Assert.Equal(0.57f, Fill("ButtonOutDoor"), 3);
        Assert.Equal(0.59f, Fill("ButtonOutDoor", "SpriteProgress1"), 3);
        Assert.Equal(0.22f, Fill("ButtonBath"), 3);
        Assert.NotNull(Go("UIRoot/HUD/ButtonBath/SpriteProgressBg"));
        // Only the bath bar, at 22, shows the background sprite. The outdoor bar at 57 does not.
        Assert.Null(Go("UIRoot/HUD/ButtonOutDoor/SpriteProgressBg"));
        Assert.Equal(0.7f, Fill("ButtonBedRoom"), 3);
        Assert.Equal(57f, PlayerPrefsKey.GetStateHappyData(), 3);

        Assert.NotNull(Go("KitchenCamera"));
        Assert.Null(Go("OutDoorCamera"));
        Assert.Equal("Kitchen", Text("UIRoot/HUD/LabelDeco"));
        Assert.NotNull(Go("UIRoot/HUD/PanelFoodCount"));
    }

    [Fact]
    public void RoomButtonsSwitchCameraRootAndPanelSaveTheRoomAndReplayTheEntrance()
    {
        StartHome();
        var rooms = new[]
        {
            ("ButtonLivingRoom", "LivingRoomCamera", 1, "UIRoot/UILivingRoom/Panel_Common"),
            ("ButtonKitchen", "KitchenCamera", 2, "UIRoot/HUD/PanelFoodCount"),
            ("ButtonBedRoom", "BedRoomCamera1", 3, "UIRoot/HUD/ButtonSleep"),
            ("ButtonBath", "BathCamera", 5, null),
            ("ButtonOutDoor", "OutDoorCamera", 0, "UIRoot/UIOutDoor/Panel_Common"),
        };
        var all = new[] { "OutDoorCamera", "LivingRoomCamera", "KitchenCamera", "BedRoomCamera1", "BedRoomCamera2", "DressCamera", "BathCamera" };
        foreach (var (button, camera, number, panel) in rooms)
        {
            Run("click UIRoot/HUD/" + button);
            // Exactly one camera root exists at a time: the chosen room's.
            foreach (var root in all) Assert.Equal(root == camera, Go(root) != null);
            Assert.Equal(number, PlayerPrefsKey.CurrentRoomNumber);
            if (panel != null) Assert.NotNull(Go(panel));
            Run("wait 0.2");
            // The bath is skipped. The other rooms replay the entrance, and only the kitchen plays
            // it without a clip.
            if (number != 5)
            {
                Assert.True(InState(Pet(camera), "EnterGame"));
                Assert.Equal(number == 2 ? null : "Enter", Pet(camera).AudioSet.clip?.name);
            }
        }
        Assert.Null(Go("UIRoot/UILivingRoom/Panel_Common"));
        // All five switches are counted.
        Assert.Equal(5, PlayerPrefsKey.changeRoomNumber);

        // The open room again only refreshes the bars.
        Run("click UIRoot/HUD/ButtonOutDoor");
        Assert.Equal(5, PlayerPrefsKey.changeRoomNumber);

        // The dress room: from the shop panel; the HUD hides and the decoration panel opens; back returns.
        Run("click UIRoot/HUD/ButtonShop");
        Run("click UIRoot/HUD/PanelShop/ButtonDress");
        Assert.NotNull(Go("DressCamera"));
        Assert.Equal(4, PlayerPrefsKey.CurrentRoomNumber);
        Assert.Null(Go("UIRoot/HUD"));
        Assert.NotNull(Go("UIRoot/UIFurnitureInfo/Panel"));
        Assert.NotNull(Go("UIRoot/UIDressUp/Panel_Common"));
        Run("click UIRoot/UIFurnitureInfo/Panel/ButtonBack");
        Assert.NotNull(Go("OutDoorCamera"));
        Assert.NotNull(Go("UIRoot/HUD"));
        Assert.Null(Go("UIRoot/UIDressUp/Panel_Common"));
    }

    [Fact]
    public void RoomSwitchShowsAVideoEveryThirdChangeAtMostEveryThirtySecondsAndSwitchesOnItsResult()
    {
        StartHome();
        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Skipped;
        // Thirty seconds pass first, so the time gap is already met at the third change.
        Run("wait 30");
        string[] buttons = { "ButtonLivingRoom", "ButtonKitchen", "ButtonBedRoom", "ButtonLivingRoom", "ButtonKitchen", "ButtonBedRoom" };
        foreach (var button in buttons) Run("click UIRoot/HUD/" + button);
        // Six changes show one video. It plays at the third change, which resets the count. The
        // sixth change comes within thirty seconds of it, so no video plays and the count stays at
        // 3.
        Assert.Equal(1, PlayerPrefsKey.changeRoomShowAdsNumber);
        // A skipped video still lets the switch happen.
        Assert.Equal(3, PlayerPrefsKey.CurrentRoomNumber);
        Assert.Equal(3, PlayerPrefsKey.changeRoomNumber);
        Assert.NotNull(Go("BedRoomCamera1"));
    }

    [Fact]
    public void EverySixtySecondsTheNeedsDropAndTheBarsAndStoredValuesFollow()
    {
        StartHome();
        Run("wait 57");
        Assert.Equal(50f, PlayerPrefsKey.GetStateHappyData());
        Run("wait 1.5");
        // At 57 s nothing has dropped. By 58.5 s happiness and hunger have lost 0.3 and sleep has
        // lost 3.
        Assert.Equal(49.7f, PlayerPrefsKey.GetStateHappyData(), 3);
        Assert.Equal(49.7f, PlayerPrefsKey.GetStateHungerData(), 3);
        Assert.Equal(47f, PlayerPrefsKey.GetStateSleepData(), 3);
        // The bedroom bar follows sleep: 47 shows as 0.47 and as "47%".
        Assert.Equal(0.47f, Fill("ButtonBedRoom"), 3);
        Assert.Equal(0.49f, Fill("ButtonBedRoom", "SpriteProgress1"), 3);
        Assert.Equal("47%", Text("UIRoot/HUD/ButtonBedRoom/CurrentValue"));
        Run("wait 1");
        // The percentage label is gone about a second later.
        Assert.Null(Go("UIRoot/HUD/ButtonBedRoom/CurrentValue"));
    }

    [Fact]
    public void DecayClampsAtZeroAndSleepRisesToAtMostAHundredWhileAsleep()
    {
        SetStats(0.2f);
        PlayerPrefsKey.SetStateSleepData(99.5f);
        StartAt("Main");
        Run("wait 60.1");
        // 0.2 minus 0.3 clamps to zero instead of going negative.
        Assert.Equal(0f, PlayerPrefsKey.GetStateHappyData());
        // Awake, sleep falls by 3, from 99.5 to 96.5.
        Assert.Equal(96.5f, PlayerPrefsKey.GetStateSleepData(), 3);

        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        // Setting the saved flag does nothing until ChangePlayerIsSleep reads it.
        PlayerStateManager.instance.ChangePlayerIsSleep();
        PlayerStateManager.instance.ChangeValueSleep(3f);
        float exp = PlayerPrefsKey.GetGameCurrentExpData();
        Run("wait 60");
        // 96.5 + 3 is 99.5. A minute asleep adds 1, but the cap keeps it at 100, and exp grows
        // only by the 0.5 actually gained.
        Assert.Equal(100f, PlayerPrefsKey.GetStateSleepData());
        Assert.Equal(exp + 0.5f, PlayerPrefsKey.GetGameCurrentExpData(), 3);
        Assert.Equal(0f, PlayerPrefsKey.GetStateCleanData());
    }

    [Fact]
    public void OfflineDecayCountsWholeMinutesAndUsesTheSavedSleepOnce()
    {
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        SetStats(90);
        ExitedAgo(TimeSpan.FromSeconds(25 * 60 + 50));
        StartAt("Main");
        // 25 min 50 s counts as 25 minutes: 90 − 25 × 0.3 = 82.5. Asleep, sleep 90 + 25 clamps to
        // 100.
        Assert.Equal(82.5f, PlayerPrefsKey.GetStateHappyData(), 3);
        Assert.Equal(100f, PlayerPrefsKey.GetStateSleepData(), 3);
        // The saved sleep flag is cleared once it has been used.
        Assert.False(PlayerPrefsKey.GetStatePLayerIsSleepData());

        ExitedAgo(TimeSpan.FromSeconds(59));
        StartAt("Main");
        // 59 seconds is not a whole minute, so nothing changes.
        Assert.Equal(82.5f, PlayerPrefsKey.GetStateHappyData(), 3);
        ExitedAgo(TimeSpan.FromMinutes(20));
        StartAt("Main");
        Assert.Equal(76.5f, PlayerPrefsKey.GetStateHappyData(), 3);
        // Now awake: 82.5 − 20 × 0.3 = 76.5, and sleep 100 − 20 × 3 = 40.
        Assert.Equal(40f, PlayerPrefsKey.GetStateSleepData(), 3);

        // Loaded with the saved flag on, the pet wakes: the next minute lowers sleep.
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        StartAt("Main");
        Run("wait 60.1");
        // 40 − 3 = 37.
        Assert.Equal(37f, PlayerPrefsKey.GetStateSleepData(), 3);
    }

    [Fact]
    public void PettingPlaysTheReactionAndSoundRaisesHappinessAndAGroundTapSendsThePetThere()
    {
        StartHome();
        var pet = Pet("OutDoorCamera");
        Tap(OnScreen(pet.HeadPos.position));
        Run("wait 0.1");
        Assert.True(InState(pet, "touchHead"));
        Assert.Equal("Touch1", pet.AudioSet.clip.name);
        // A head tap alone leaves happiness at 50.
        Assert.Equal(50f, PlayerPrefsKey.GetStateHappyData());

        Run("wait 1.5");
        Swipe(100, 600);
        Run("wait 0.1");
        Assert.True(InState(pet, "turnRight"));
        // The swipe outdoors adds 5 to happiness.
        Assert.Equal(55f, PlayerPrefsKey.GetStateHappyData(), 3);

        // A stroke: the pointer rubs the belly for more than half a second.
        var belly = OnScreen(pet.transform.Find("Belly").position);
        Run(FormattableString.Invariant($"mouse down {belly.x} {belly.y}"));
        for (int i = 0; i < 20; i++) Run(FormattableString.Invariant($"mouse move {belly.x + (i % 2 == 0 ? 20 : -20)} {belly.y}"));
        Assert.True(pet.SlipBodyEffect.activeSelf);
        // The rub adds only 0.1, taking 55 to 55.1.
        Assert.Equal(55.1f, PlayerPrefsKey.GetStateHappyData(), 3);
        Run(FormattableString.Invariant($"mouse up {belly.x} {belly.y}"));

        var ground = new Vector3(1.5f, 0, -4);
        Tap(OnScreen(ground));
        // Only x and z are compared, not the height.
        Assert.Equal(ground.x, pet.ClickPoint.x, 2);
        Assert.Equal(ground.z, pet.ClickPoint.z, 2);
        var circle = Go("OutDoorCamera/ClickCircle");
        Assert.True(circle.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(ground.z, circle.transform.position.z, 2);
        Run("wait 3");
        Assert.True(Vector3.Distance(ground, pet.transform.position) < 0.15f);
    }

    [Fact]
    public void GainsGoToHappinessOutdoorsIntelligenceInTheLivingRoomAndNothingElsewhere()
    {
        StartHome();
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("wait 2");
        Swipe(600, 100);
        // In the living room the swipe raises intelligence by 5. In the kitchen neither need
        // moves.
        Assert.Equal(55f, PlayerPrefsKey.GetStateIntelligenceData(), 3);
        Run("click UIRoot/HUD/ButtonKitchen");
        Run("wait 2");
        Swipe(600, 100);
        Assert.Equal(50f, PlayerPrefsKey.GetStateHappyData());
        Assert.Equal(55f, PlayerPrefsKey.GetStateIntelligenceData(), 3);

        // Six quick head taps show the head effect a second after the last.
        Run("click UIRoot/HUD/ButtonOutDoor");
        Run("wait 2");
        var pet = Pet("OutDoorCamera");
        for (int i = 0; i < 6; i++) { Tap(OnScreen(pet.HeadPos.position)); Run("wait 0.3"); }
        // Right after the sixth tap the effect is still off.
        Assert.False(pet.ClickHeadEffect.activeSelf);
        Run("wait 1");
        Assert.True(pet.ClickHeadEffect.activeSelf);
    }

    [Fact]
    public void LevelUpSavesTheLevelAndTheIdleStateOpensTheUpgradePanelThatGrantsTheCoins()
    {
        PlayerPrefsKey.SetGameCurrentExpData(47);
        StartHome();
        Swipe(100, 600);
        Assert.Equal(2, PlayerPrefsKey.GetGameCurrentLevelData());
        // 47 + 5 = 52 passes level 1's 50, and the surplus 2 carries over.
        Assert.Equal(2f, PlayerPrefsKey.GetGameCurrentExpData(), 3);
        Assert.Equal("2", Text("UIRoot/HUD/ButtonLevel/LabelLevel"));
        // The panel waits for the pet's Idle state, not for the level change.
        Assert.Null(Go("UIRoot/PanelUpgrade"));

        Run("wait 1.5");
        Assert.True(InState(Pet("OutDoorCamera"), "Idle"));
        Assert.NotNull(Go("UIRoot/PanelUpgrade"));
        Assert.Equal("2", Text("UIRoot/PanelUpgrade/LabelLevel"));
        Assert.Equal("+50", Text("UIRoot/PanelUpgrade/LabelReward"));
        Assert.Equal("UnLocked", Text("UIRoot/PanelUpgrade/LabelLock"));
        // One row: the dress room's eye that unlocks at level 2.
        Assert.Equal("Eye/Eye_2", Text("UIRoot/PanelUpgrade/Unlocked1/Label"));
        Assert.Null(Go("UIRoot/PanelUpgrade/Unlocked2"));
        // The +50 is granted when the panel opens.
        Assert.Equal(50, PlayerPrefsKey.GetGameCoins());
        // Talk-back stops while the panel is up and resumes after three seconds.
        Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, Pet("OutDoorCamera").repeatSet.currentState);
        Run("wait 3");
        Assert.NotEqual(RepeatStateMachine.AnimalsStates.Stop, Pet("OutDoorCamera").repeatSet.currentState);

        // Entered again, the state opens nothing more.
        Run("click UIRoot/PanelUpgrade/ButtonClose");
        Run("anim OutDoorCamera/Player/Player Idle");
        Assert.Null(Go("UIRoot/PanelUpgrade"));
        Assert.Equal(50, PlayerPrefsKey.GetGameCoins());

        // The next level-up's panel closed at once: the pet still goes back after three seconds.
        PlayerStateManager.instance.ChangeValueHappy(-90f);
        // The −90 gains nothing. The +90 counts as exp and levels up again.
        PlayerStateManager.instance.ChangeValueHappy(90f);
        Run("anim OutDoorCamera/Player/Player Idle");
        Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, Pet("OutDoorCamera").repeatSet.currentState);
        Run("click UIRoot/PanelUpgrade/ButtonClose");
        Run("wait 3");
        // Closing the panel at once does not cut the three-second wait short.
        Assert.NotEqual(RepeatStateMachine.AnimalsStates.Stop, Pet("OutDoorCamera").repeatSet.currentState);
    }

    [Fact]
    public void ExpThresholdsFollowTheLevelTableWithOneLevelPerGainAndTheLastEntryBeyondIt()
    {
        PlayerPrefsKey.SetGameCurrentLevelData(7);
        PlayerPrefsKey.SetGameCurrentExpData(499.5f);
        StartHome();
        var state = PlayerStateManager.instance;
        state.ChangeValueHappy(0.5f);
        // 499.5 + 0.5 is exactly 500 and does not level up. More than 500 is needed.
        Assert.Equal(7, state.CurrentLevel);
        state.ChangeValueHappy(0.25f);
        Assert.Equal(8, PlayerPrefsKey.GetGameCurrentLevelData());
        // 500.25 − 500 leaves 0.25 at level 8, whose threshold is 750.
        Assert.Equal(0.25f, PlayerPrefsKey.GetGameCurrentExpData(), 3);
        Assert.Equal(750f, state.GetLevelExp());
        state.ChangeValueHappy(-10f);
        state.ChangeValueHappy(5f);
        // A loss adds no exp. The +5 gain does: 0.25 + 5 = 5.25.
        Assert.Equal(5.25f, state.CurrentExp, 3);

        PlayerPrefsKey.SetGameCurrentLevelData(30);
        PlayerPrefsKey.SetGameCurrentExpData(3999f);
        StartAt("Main");
        PlayerStateManager.instance.ChangeValueSleep(-50f);
        PlayerStateManager.instance.ChangeValueSleep(45f);
        Assert.Equal(31, PlayerPrefsKey.GetGameCurrentLevelData());
        // 3999 + 45 = 4044 passes level 30's 4000 once, leaving 44 at level 31.
        Assert.Equal(44f, PlayerPrefsKey.GetGameCurrentExpData(), 3);
    }

    [Fact]
    public void TheNamePanelShowsTheSavedNameAndSavesTheTypedOneOnConfirmOrEnter()
    {
        PlayerPrefs.SetInt("TheNameIsLoad", 1);
        PlayerPrefsKey.SetGamePetNameData("Tweety");
        StartHome();
        Run("click UIRoot/HUD/ButtonLevel");
        Assert.Equal("Tweety", Text("UIRoot/PanelLevel/Top/LabelName"));
        Run("click UIRoot/PanelLevel/Top/ButtonMiddle");
        Assert.Null(Go("UIRoot/PanelLoadName"));
        Run("click UIRoot/PanelLevel/Top/ButtonMiddle");
        // The name field opens with the saved name.
        Assert.Equal("Tweety", Text("UIRoot/PanelLoadName/Input/Label"));

        Run("type UIRoot/PanelLoadName/Input Polly");
        Run("click UIRoot/PanelLoadName/ButtonSure");
        Assert.Equal("Polly", PlayerPrefsKey.GetGamePetNameData());
        Assert.Null(Go("UIRoot/PanelLoadName"));
        Assert.Equal("Polly", Text("UIRoot/PanelLevel/Top/LabelName"));

        Run("click UIRoot/PanelLevel/Top/ButtonMiddle");
        Run("type UIRoot/PanelLoadName/Input Kiwi Bird");
        Run("key enter");
        // Enter confirms like the button, and the space is kept.
        Assert.Equal("Kiwi Bird", PlayerPrefsKey.GetGamePetNameData());
        Assert.Null(Go("UIRoot/PanelLoadName"));
    }

    [Fact]
    public void TheLevelPanelNamesTheStageAndLocksTheLevelsAboveTheSavedOne()
    {
        // The stage name changes at 10, 11 and 19.
        var stages = new Dictionary<int, string> { { 1, "Baby" }, { 10, "Child" }, { 11, "Big Child" }, { 18, "Big Child" }, { 19, "Adult" } };
        foreach (var stage in stages)
        {
            // The static survives StartAt, so it is cleared before each load.
            UIPanelLevel.is_on = false;
            PlayerPrefsKey.SetGameCurrentLevelData(stage.Key);
            StartAt("Main");
            Run("click UIRoot/HUD/ButtonLevel");
            Run("click UIRoot/PanelLevel/Top/ButtonMiddle");
            Assert.Equal(stage.Value, Text("UIRoot/PanelLevel/Top/LabelSize"));
            Assert.Equal(stage.Key.ToString(), Text("UIRoot/PanelLevel/Top/LabelLevel"));
        }

        string Button(int level) => Go("UIRoot/PanelLevel/ScrollView/Grid/Level" + level).GetComponent<UISprite>().spriteName;
        // With level 19 saved, buttons below it show unlocked, 19 shows selected, and those above
        // show locked with a lock sprite.
        Assert.Equal("LevelUnLock", Button(18));
        Assert.Equal("LevelSelect", Button(19));
        Assert.Equal("LevelLock", Button(20));
        Assert.Null(Go("UIRoot/PanelLevel/ScrollView/Grid/Level18/Sprite"));
        Assert.NotNull(Go("UIRoot/PanelLevel/ScrollView/Grid/Level20/Sprite"));

        Run("click UIRoot/PanelLevel/ScrollView/Grid/Level5");
        Assert.Equal("5", Text("UIRoot/PanelUpgrade/LabelLevel"));
        Assert.Equal("+70", Text("UIRoot/PanelUpgrade/LabelReward"));
        Assert.Equal("UnLocked", Text("UIRoot/PanelUpgrade/LabelLock"));
        Run("click UIRoot/PanelLevel/ScrollView/Grid/Level20");
        Assert.Equal("Locked", Text("UIRoot/PanelUpgrade/LabelLock"));
        // Viewing a level's reward grants no coins.
        Assert.Equal(0, PlayerPrefsKey.GetGameCoins());

        Run("click UIRoot/PanelLevel/ButtonClose");
        Assert.Null(Go("UIRoot/PanelLevel"));
        Assert.False(UIPanelLevel.is_on);
    }

    [Fact]
    public void TalkBackListensToSpeechAndPlaysTheRecordingBackButStaysIdleInSilence()
    {
        StartHome();
        var repeat = Pet("OutDoorCamera").repeatSet;
        Run("wait 3");
        Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, repeat.currentState);
        // The microphone is recording from the start.
        Assert.True(Microphone.IsRecording(null));
        // Closing the ads panel sets Idle again: the recording goes on in the same clip.
        var clip = repeat.AudioSouceSet.clip;
        Run("click UIRoot/HUD/ButtonAds");
        Run("click UIRoot/PanelAds/ButtonClose");
        Assert.Same(clip, repeat.AudioSouceSet.clip);

        // Half a second of quiet, then a second of speech, then quiet again.
        var samples = new float[150000];
        for (int i = 5000; i < 15000; i++) samples[i] = i % 2 == 0 ? 0.6f : -0.6f;
        Microphone.SuppliedSamples = samples;
        // Forcing PlayAction starts the cycle from a known state.
        repeat.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        var seen = new List<Enum> { repeat.currentState };
        bool played = false, speaking = false;
        // The loop runs at most 300 frames and stops once five states are seen.
        for (int frame = 0; frame < 300 && seen.Count < 5; frame++)
        {
            Engine.Step();
            if (!seen[seen.Count - 1].Equals(repeat.currentState)) seen.Add(repeat.currentState);
            if (repeat.currentState.Equals(RepeatStateMachine.AnimalsStates.Speak) && repeat.AudioSouceSet.isPlaying)
            {
                played = true;
                var data = new float[6000];
                repeat.AudioSouceSet.clip.GetData(data, 0);
                // The replayed clip carries the supplied speech level.
                Assert.Contains(0.6f, data);
                speaking |= InState(Pet("OutDoorCamera"), "Speak");
            }
        }
        Assert.Equal(new Enum[] { RepeatStateMachine.AnimalsStates.PlayAction, RepeatStateMachine.AnimalsStates.Idle,
            RepeatStateMachine.AnimalsStates.Listen, RepeatStateMachine.AnimalsStates.Speak, RepeatStateMachine.AnimalsStates.Idle }, seen);
        Assert.True(speaking);
        Assert.True(played);
    }

    [Fact]
    public void ActionButtonsStartThePetsActionsAndTheOutdoorAdActionStaysLockedUntilAVideoFinishes()
    {
        StartHome();
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("wait 2");
        var pet = Pet("LivingRoomCamera");
        Run("click UIRoot/UILivingRoom/Panel_Common/ButtonAction2");
        Run("wait 0.1");
        Assert.True(InState(pet, "action2"));
        Assert.Equal("Action2", pet.AudioSet.clip.name);
        Assert.Equal(55f, PlayerPrefsKey.GetStateIntelligenceData(), 3);

        Run("click UIRoot/HUD/ButtonOutDoor");
        Run("wait 2");
        pet = Pet("OutDoorCamera");
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonAction1");
        Run("wait 0.1");
        Assert.True(InState(pet, "action1"));
        Assert.Equal(55f, PlayerPrefsKey.GetStateHappyData(), 3);
        Run("wait 2.5");

        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Skipped;
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonAction4");
        Run("wait 0.1");
        Assert.False(InState(pet, "action4"));
        // A skipped video leaves the action locked and its icon on.
        Assert.Equal(0, PlayerPrefs.GetInt("Action_4"));
        Assert.NotNull(Go("UIRoot/UIOutDoor/Panel_Common/ButtonAction4/AdsIcon"));

        Advertisement.TestResult = ShowResult.Finished;
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonAction4");
        Assert.Equal(1, PlayerPrefs.GetInt("Action_4"));
        Assert.Null(Go("UIRoot/UIOutDoor/Panel_Common/ButtonAction4/AdsIcon"));
        // Unlocking does not play the action. The next press does.
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonAction4");
        Run("wait 0.1");
        Assert.True(InState(pet, "action4"));
    }

    [Fact]
    public void TheBallStaysLockedUntilARewardedVideoFinishesThenItsButtonResetsTheBall()
    {
        StartHome();
        Assert.Null(Go("UIRoot/UIOutDoor/Panel_Common/Ball/ButtonBall"));
        Advertisement.TestReady = true;
        Advertisement.TestResult = ShowResult.Skipped;
        Run("click UIRoot/HUD/ButtonLivingRoom");
        Run("click UIRoot/HUD/ButtonOutDoor");
        Run("click UIRoot/UIOutDoor/Panel_Common/Ball/ButtonBall");
        Run("click UIRoot/UIOutDoor/PanelUnlock/ButtonWatch");
        // A skipped video buys nothing and the panel stays open.
        Assert.Equal(0, PlayerPrefs.GetInt("HaveBuyBall"));
        Assert.NotNull(Go("UIRoot/UIOutDoor/PanelUnlock"));
        Assert.Null(Go("OutDoorCamera/Ball"));

        Advertisement.TestResult = ShowResult.Finished;
        Run("click UIRoot/UIOutDoor/PanelUnlock/ButtonWatch");
        Assert.Equal(1, PlayerPrefs.GetInt("HaveBuyBall"));
        Assert.Null(Go("UIRoot/UIOutDoor/PanelUnlock"));
        Assert.Equal(new Vector3(1.8f, 1.5f, -6), Go("OutDoorCamera/Ball").transform.localPosition);
        Assert.NotNull(Go("UIRoot/UIOutDoor/Panel_Common/Ball/Light"));
        Run("wait 3.1");
        // The light is gone about three seconds later.
        Assert.Null(Go("UIRoot/UIOutDoor/Panel_Common/Ball/Light"));
    }

    [Fact]
    public void TheCameraButtonFreezesTheGameShowsThePreviewSavesAPngAndCloseRestores()
    {
        var folder = Path.Combine(Path.GetTempPath(), "pet-shots-" + Guid.NewGuid().ToString("N"));
        // Persistent data goes to a fresh temp folder, which finally removes.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", folder);
        try
        {
            StartHome();
            var repeat = Pet("OutDoorCamera").repeatSet;
            Run("click UIRoot/HUD/ButtonShot");
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Go("UIRoot/PanelScreenShot"));
            Assert.Equal(UnityEngine.Screen.width, Go("UIRoot/PanelScreenShot/TextureShot").GetComponent<UITexture>().mainTexture.width);
            // Talk-back is stopped during the preview and goes back to Idle after the save.
            Assert.Equal(RepeatStateMachine.AnimalsStates.Stop, repeat.currentState);

            Run("click UIRoot/PanelScreenShot/ButtonSave");
            var file = Assert.Single(Directory.GetFiles(ScreenShotPath.persistentDataPath, "*.png"));
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file)[..4]);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Go("UIRoot/PanelScreenShot"));
            Assert.Equal(RepeatStateMachine.AnimalsStates.Idle, repeat.currentState);

            Run("click UIRoot/HUD/ButtonShot");
            Run("key escape");
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Go("UIRoot/PanelScreenShot"));
            // Escape closes the preview without saving, so there is still one file.
            Assert.Single(Directory.GetFiles(ScreenShotPath.persistentDataPath));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", null);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void OutdoorButtonsRateShareAndLinkTheBackKeyClosesPanelsInOrderAndGamesLoads()
    {
        StartHome();
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonRate");
        Assert.Equal(0f, Time.timeScale);
        Run("click UIRoot/UIOutDoor/PanelRate/ButtonRate");
        Assert.Equal(1f, Time.timeScale);
        // Rating resumes time and opens the store page for this app's identifier.
        Assert.Equal("market://details?id=" + Application.identifier, Assert.Single(Application.OpenedURLs));
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonRate");
        Run("click UIRoot/UIOutDoor/PanelRate/ButtonShare");
        Assert.StartsWith("ShareText|Share to Friends", Assert.Single(AGShare.Calls));
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonMoreGame");
        Assert.Equal("market://details?id=com.talkingpuppy.bubbles", Application.OpenedURLs[1]);

        Run("click UIRoot/HUD/ButtonLevel");
        Run("click UIRoot/HUD/ButtonAds");
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonRate");
        // Escape closes the top panel first: rate, then ads, then level. With none left it opens
        // the exit panel and pauses the game, and one more press closes it.
        Run("key escape");
        Assert.Null(Go("UIRoot/UIOutDoor/PanelRate"));
        Assert.NotNull(Go("UIRoot/PanelAds"));
        Run("key escape");
        Assert.Null(Go("UIRoot/PanelAds"));
        Assert.NotNull(Go("UIRoot/PanelLevel"));
        Run("key escape");
        Assert.Null(Go("UIRoot/PanelLevel"));
        Run("key escape");
        Assert.NotNull(Go("UIRoot/UIOutDoor/PanelExit"));
        Assert.Equal(0f, Time.timeScale);
        Run("key escape");
        Assert.Null(Go("UIRoot/UIOutDoor/PanelExit"));
        Assert.Equal(1f, Time.timeScale);

        SceneManager.AddScene("Games", () => new GameObject("Games"));
        Run("click UIRoot/UIOutDoor/Panel_Common/ButtonGames");
        Assert.Equal("Games", ActiveScene);
        // The scene being left is saved for the way back.
        Assert.Equal("Main", PlayerPrefs.GetString("PreviousScene"));
    }
}
