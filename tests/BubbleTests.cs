/*
 * Drives the bubble game through the scene harness (StartAt, then Run with click, touch, wait and
 * key commands, or Engine.Step for single frames) and checks the board, scoring, boosters, win and
 * lose panels and saved settings. Play opens the game from the picker, loads a different level
 * when asked, and waits for the board. Shoot sets the launcher's colour and sends one touch pair
 * at a world point. Find, Put and the reflective Call reach the grid and the manager's non-public
 * methods directly, so some tests build exact layouts and run searches without firing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BubbleTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so sound, music and the ad flag are reset before
    /// each fact or theory.
    /// </summary>
    public BubbleTests()
    {
        CommonDataBubble.game_music = 1;
        CommonDataBubble.game_sound = 1;
        // With no ad ready, running out of shots leads to the lose panel instead of the buy-bubble
        // offer; the ad test turns this on and restores it itself.
        Advertisement.TestReady = false;
    }

    // The bubble game from the picker's button, at a level, with the board scrolled in and a bubble loaded.
    static void Play(int level = 1)
    {
        StartAt("Games");
        Run("click UI Root/BubbleGame");
        Run("wait 0.1");
        Assert.Equal("BubbleGame", ActiveScene);
        // Level 1 is taken as what the button opens, so only other levels are loaded over it;
        // level_number must be set before LoadNextLevel runs.
        if (level != 1)
        {
            CommonDataBubble.level_number = level;
            Bm.LoadNextLevel();
        }
        Run("wait 5");
    }

    // Aims at a world point (the launcher's next bubble given this colour) and releases.
    static void Shoot(Vector3 at, Bubble.Type colour = Bubble.Type.None, float wait = 1.5f)
    {
        // None keeps the colour the launcher already holds; forcing a colour makes the landing and
        // any chain predictable.
        if (colour != Bubble.Type.None) Bm._shooter.type = colour;
        // Touch commands take screen pixels, so the world point is projected through the main
        // camera; began and ended at the same point aim and release at once.
        var screen = Camera.main.WorldToScreenPoint(at);
        Run($"touch began {screen.x} {screen.y}");
        Run($"touch ended {screen.x} {screen.y}");
        Run($"wait {wait}");
    }

    /// <summary>
    /// Scans in reading order and returns the first match, or null when none is left; the animal
    /// loop in the mode theory stops on that null.
    /// </summary>
    static Bubble Find(Bubble.Type type)
    {
        for (int r = 0; r < G.rows; r++)
            for (int c = 0; c < G.cols; c++)
                if (Bm._grid.Get(r, c)?.type == type) return Bm._grid.Get(r, c);
        return null;
    }

    [Fact]
    public void AimShowsTheLineAndReleaseFiresABubbleThatBouncesOffTheWallAndSnapsIntoTheGrid()
    {
        Play();
        Assert.Equal("29", Text("UI Root/PanelMain/ShootBallNumber"));
        int before = Bm._grid.Count;
        var shooter = Bm._shooter;
        // Aiming far left at x -360 sends the bubble into the left wall before it can reach the
        // grid.
        var screen = Camera.main.WorldToScreenPoint(new Vector3(-360, 100, 0));
        Run($"touch began {screen.x} {screen.y}");
        // While the touch is held, at least one sprite of the aim line is enabled.
        Assert.Contains(GameObject.Find("lineMesh").GetComponentsInChildren<SpriteRenderer>(), r => r.enabled);
        Bm._shooter.type = Bubble.Type.Color8;
        Run($"touch ended {screen.x} {screen.y}");
        // minX only updates once _fired is set, so the launcher's resting position never counts as
        // the wall contact.
        float minX = float.MaxValue;
        // 45 single frames, stepped one by one so the lowest x on the way out is not skipped over.
        for (int i = 0; i < 45; i++) { Engine.Step(); if (Bm._fired) minX = Mathf.Min(minX, shooter.transform.position.x); }
        // The left wall is at x -200 (one radius inside the board's edge): the bubble reached it and came back.
        Assert.InRange(minX, -200f, -185f);
        // One shot costs one: the counter goes from 29 to 28.
        Assert.Equal("28", Text("UI Root/PanelMain/ShootBallNumber"));
        Assert.Equal(before + 1, Bm._grid.Count);
        // The fired object itself becomes the grid occupant of the cell it snapped to, not a copy.
        Assert.Same(shooter, Bm._grid.Get(shooter.row, shooter.col));
        // Resting more than 20 units right of its leftmost point shows the bubble came back off
        // the wall.
        Assert.True(shooter.transform.position.x > minX + 20);
        // Its x matches the cell centre from IndexToPosition to one decimal place, which is what
        // snapping means here.
        Assert.Equal(Misc.IndexToPosition(Bm._boundRect, new Index(shooter.row, shooter.col)).x, shooter.transform.position.x, 1);
        // A different bubble is loaded into the launcher after the shot lands.
        Assert.NotSame(shooter, Bm._shooter);
    }

    [Fact]
    public void ThreeOfAColourPopScoreByTheComboTableAndStarsLightAtThirds()
    {
        Play();
        // Row 4 reads 1 1 2 2 3 3 4 4 1 1 2: a third 3 under the two at x -40 and 0 pops all three.
        Shoot(new Vector3(-20, 100, 0), Bubble.Type.Color3);
        Assert.Null(Bm._grid.Get(4, 4));
        Assert.Null(Bm._grid.Get(4, 5));
        // A chain of three at combo step 1 scores 3 × destroy_fraction[1] + additional_reward[1].
        Assert.Equal((3 * G.destroy_fraction[1] + G.additional_reward[1]).ToString(), Text("UI Root/PanelMain/levelScore"));
        Assert.False(Shown("StarImageLeft"));
        // Stars light only after a delay, so each ChangeFraction is followed by a three-second
        // wait before checking the images.
        Bm.ChangeFraction(CommonDataBubble.max_Fraction / 3);
        Run("wait 3");
        Assert.True(Shown("StarImageLeft"));
        Assert.False(Shown("StarImageMiddle"));
        Bm.ChangeFraction(CommonDataBubble.max_Fraction);
        Run("wait 3");
        Assert.True(Shown("StarImageRight"));
    }

    [Fact]
    public void SpecialBubblesActWhenAShotLandsBesideThem()
    {
        // Level 10 holds one of each special used below; each Find assumes its bubble is on the
        // board.
        Play(10);
        var add = Find(Bubble.Type.Color39);
        int shots = CommonDataBubble.current_bull_number;
        Shoot(add.transform.position, Bubble.Type.Color8);
        Assert.NotSame(add, Bm._grid.Get(add.row, add.col));
        // The shot costs one and the adding bubble gives three, so shots - 1 + 3.
        Assert.Equal(shots - 1 + 3, CommonDataBubble.current_bull_number);

        var bomb = Find(Bubble.Type.Color34);
        // (3,4) sits on an odd row, so its upper neighbours are (2,4) and (2,5), besides (3,3) and
        // (3,5) beside it.
        var around = new[] { Bm._grid.Get(3, 3), Bm._grid.Get(3, 5), Bm._grid.Get(2, 4), Bm._grid.Get(2, 5) };
        Shoot(bomb.transform.position, Bubble.Type.Color8);
        Assert.Null(Bm._grid.Get(3, 4));
        // Each neighbour's cell no longer holds the same object after the blast.
        Assert.All(around, b => Assert.NotSame(b, Bm._grid.Get(b.row, b.col)));

        var reduce = Find(Bubble.Type.Color40);
        shots = CommonDataBubble.current_bull_number;
        Shoot(reduce.transform.position, Bubble.Type.Color8);
        // The shot costs one and the reducing bubble takes three more: shots - 1 - 3.
        Assert.Equal(shots - 1 - 3, CommonDataBubble.current_bull_number);

        var ice = Find(Bubble.Type.Color37);
        int count = Bm._grid.Count;
        Shoot(ice.transform.position, Bubble.Type.Color8);
        Assert.Null(Bm._grid.Get(ice.row, ice.col));
        Assert.Equal(count - 1, Bm._grid.Count);

        // Snow takes two hits: the first cracks it, the second breaks it.
        var snow = Find(Bubble.Type.Color38);
        Shoot(snow.transform.position, Bubble.Type.Color8);
        Assert.Same(snow, Bm._grid.Get(snow.row, snow.col));
        Assert.Equal(Bm._bubble_38_0, snow.GetComponent<SpriteRenderer>().sprite);
        Shoot(snow.transform.position, Bubble.Type.Color8);
        Assert.Null(Bm._grid.Get(snow.row, snow.col));

        // A rainbow ball beside a cloud sends the cloud on to another bubble, uncovering this one.
        var cloudy = Find(Bubble.Type.Color61);
        var cloud = cloudy.moveColudCh;
        // A rainbow colour is forced, and the longer wait lets the cloud finish moving to its new
        // host.
        Shoot(cloudy.transform.position, Bubble.Type.Color12, 2.5f);
        Assert.Equal(Bubble.Type.Color1, cloudy.type);
        Assert.Null(cloudy.moveColudCh);
        var covered = cloud.transform.parent.GetComponent<Bubble>();
        Assert.Same(cloud, covered.moveColudCh);
        // The new host's type lands in the cloud-covered range 61 to 68, compared as int.
        Assert.InRange((int)covered.type, 61, 68);
        Assert.Equal(1, cloud.GetComponent<cloudMoveControl>().lives);

        // Freeze sweeps end at their row's last cell (odd rows are one shorter), and one that runs
        // off the board still sets off the bomb it passed and sweeps its other side.
        Bm._grid.Reset();
        Put(1, 8, Bubble.Type.Color42);
        Put(0, 8, Bubble.Type.Color42);
        // The sweeps are called by reflection with no shot; Call<object> only discards the return
        // value.
        Call<object>("ColdEruptionRight", new Index(1, 8));
        Call<object>("ColdEruptionRight", new Index(0, 8));
        // Row 1 is odd and ends at col 9, while even row 0 reaches col 10.
        Assert.Equal(Bubble.Type.Color38, Bm._grid.Get(1, 9)?.type);
        Assert.Null(Bm._grid.Get(1, 10));
        Assert.Equal(Bubble.Type.Color38, Bm._grid.Get(0, 10)?.type);
        // The left sweep from (3,1) passes the bomb at (3,0), which must go off even though the
        // sweep runs past the edge.
        Put(3, 0, Bubble.Type.Color34);
        Put(3, 1, Bubble.Type.Color41);
        Call<object>("ColdEruptionLeft", new Index(3, 1));
        Assert.Null(Bm._grid.Get(3, 0));
        Put(5, 8, Bubble.Type.Color43);
        // The launcher is pointed at a grid bubble in the sweep's path, so clearing it is seen as
        // _shooter turning null.
        Bm._shooter = Put(5, 6, Bubble.Type.Color1);
        Call<object>("ColdEruptionCenter", new Index(5, 8));
        Assert.Equal(Bubble.Type.Color38, Bm._grid.Get(5, 6)?.type);
        Assert.Null(Bm._grid.Get(5, 10));
        Assert.Null(Bm._shooter);
    }

    [Fact]
    public void SwapAndBoostersBoughtWithCoinsAreSaved()
    {
        // 500 coins cover the clean booster bought on level 5.
        PlayerPrefsKey.AddGameCoins(500);
        Play();
        // Levels 1 to 4 won by clearing the board, each then left by Next: level 5 shows the boosters.
        var board = Enumerable.Range(0, G.rows).SelectMany(r => Enumerable.Range(0, G.cols).Select(c => new Index(r, c))).ToList();
        for (int level = 1; level < 5; level++)
        {
            // One shot is fired on each level before the board is cleared.
            Shoot(new Vector3(-200, 100, 0));
            Bm.RemoveBubbles(board, BubbleManager.RemoveType.OtherRemoval);
            // Sixteen seconds cover the end sequence before the win panel's Next button is
            // clicked.
            Run("wait 16");
            Run("click UI Root/Panelwin/Buttonnext");
            Run("wait 5");
        }
        Assert.Equal(5, CommonDataBubble.level_number);
        // Coins are read after the four wins, so the price check below is relative to this figure.
        int coins = PlayerPrefsKey.GetGameCoins();
        Run("wait 2");
        var shooter = Bm._shooter.type;
        var next = Bm._next.type;
        // Exchange swaps the launcher's and the preview's types.
        Run("click UI Root/PanelMain/Exchange");
        Assert.Equal(next, Bm._shooter.type);
        Assert.Equal(shooter, Bm._next.type);
        Run("wait 1");

        Run("click UI Root/PanelMain/DaoJU/Image_clean");
        Assert.True(Shown("UI Root/PanelClean/Buttonbuy"));
        Run("click UI Root/PanelClean/Buttonbuy");
        // One bought clean booster is saved under Paopao_clean_num, and its counter label shows 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Paopao_clean_num"));
        Assert.Equal(coins - G.price_props, PlayerPrefsKey.GetGameCoins());
        Assert.Equal("1", Text("UI Root/PanelMain/DaoJU/Image_clean"));
        Run("wait 1");
        Run("click UI Root/PanelMain/DaoJU/Image_clean");
        // Using the booster turns the launcher's bubble into Color11.
        Assert.Equal(Bubble.Type.Color11, Bm._shooter.type);
        Run("wait 1");
        Shoot(new Vector3(0, 100, 0));
        // Firing it uses the booster up, both in PlayerPrefs and on the label.
        Assert.Equal(0, PlayerPrefs.GetInt("Paopao_clean_num"));
        Assert.Equal("0", Text("UI Root/PanelMain/DaoJU/Image_clean"));
    }

    [Fact]
    public void WinningPlaysTheEndSavesStarsCoinsAndProgressAndNextLoadsTheNextLevel()
    {
        Play();
        // Level 1 was cleared before: a better star count is saved and paid for.
        PlayerPrefs.SetInt("Paopao_level_name", 1);
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color8);
        Bm.ChangeFraction(CommonDataBubble.max_Fraction);
        int coins = PlayerPrefsKey.GetGameCoins();
        // The level's goal is its two animals: rescuing them wins.
        Bm.RemoveBubbles(new List<Index> { new Index(1, 4), new Index(3, 7) }, BubbleManager.RemoveType.OtherRemoval);
        Run("wait 0.2");
        Assert.Equal("02/02", Text("UI Root/PanelMain/TargetCount/Score"));
        Assert.True(Bm.iswinorlose);
        // The win is decided at once but the panel waits for the end sequence, about 14 seconds
        // here.
        Assert.False(Shown("UI Root/Panelwin"));
        Run("wait 14");
        Assert.True(Shown("UI Root/Panelwin"));
        Assert.Equal(3, PlayerPrefs.GetInt("Paopao_level_star1"));
        // The total rises by 60 while the panel's reward label shows 50.
        Assert.Equal(coins + 50 + 10, PlayerPrefsKey.GetGameCoins());
        Assert.Equal("50", Text("UI Root/Panelwin/RewardLabelNum"));
        // level_number already moves to 2 on winning, before Next is clicked.
        Assert.Equal(2, CommonDataBubble.level_number);
        Run("click UI Root/Panelwin/Buttonnext");
        Run("wait 5");
        Assert.False(Shown("UI Root/Panelwin"));
        Assert.Equal(G.gameTypeTwo, CommonDataBubble.current_game_type);
        // Level 2 loads as game type two with 24 shots.
        Assert.Equal("24", Text("UI Root/PanelMain/ShootBallNumber"));
    }

    [Fact]
    public void RunningOutOfShotsLosesAndRetryOrNoLivesLeaves()
    {
        Play();
        // With no shots left the preview is not refilled: the last bubble goes, then the level is lost.
        CommonDataBubble.current_bull_number = 0;
        Shoot(new Vector3(0, 100, 0), Bubble.Type.Color8);
        // At zero shots the preview is not refilled after the first shot, so _next is null.
        Assert.Null(Bm._next);
        Assert.False(Shown("UI Root/Panellose"));
        Shoot(new Vector3(0, 100, 0), Bubble.Type.Color8);
        Run("wait 1.5");
        Assert.True(Shown("UI Root/Panellose"));
        Assert.False(Shown("UI Root/Panel_buy_bubble"));
        Run("click UI Root/Panellose/Buttonagain");
        Run("wait 5");
        Assert.False(Shown("UI Root/Panellose"));
        // Retrying reloads the level with its full 29 shots.
        Assert.Equal("29", Text("UI Root/PanelMain/ShootBallNumber"));

        // With no hearts left, retrying from pause opens the no-life panel, and its OK leaves for
        // SmallGamesScene.
        PlayerPrefs.SetInt("Paopao_count_heart_number", 0);
        Run("click UI Root/PanelMain/ButtonPause");
        Run("click UI Root/PanelPause/Buttonagain");
        Assert.True(Shown("UI Root/PanelNoLife"));
        Run("click UI Root/PanelNoLife/Buttonok");
        Run("wait 0.1");
        Assert.Equal("SmallGamesScene", ActiveScene);
    }

    [Fact]
    public void TimedModeOutOfTimeOffersTimeForCoinsAndBuyingContinues()
    {
        // 200 coins are enough to buy time once; the rest is checked against G.price_bubbles.
        PlayerPrefsKey.AddGameCoins(200);
        Play(3);
        Assert.True(Shown("UI Root/PanelMain/Models/Time"));
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color8);
        // Sixty seconds run out the clock on level 3's timed mode.
        Run("wait 60");
        Assert.True(Shown("UI Root/Panel_buy_time/Buttonok"));
        // The ad button stays hidden because the constructor made ads unready.
        Assert.False(Shown("UI Root/Panel_buy_time/SetButton"));
        Run("click UI Root/Panel_buy_time/Buttonok");
        Assert.Equal(200 - G.price_bubbles, PlayerPrefsKey.GetGameCoins());
        // Buying sets Target_quantity to 20, and the game then resumes unpaused and not lost.
        Assert.Equal(20, Bm.Target_quantity);
        Run("wait 1");
        Assert.False(Shown("UI Root/Panel_buy_time"));
        Assert.False(CommonDataBubble.game_is_pause);
        Run("wait 5");
        Assert.False(Bm.iswinorlose);
    }

    [Fact]
    public void AnAdReadyOffersBubblesThatCoinsBuyAndTooFewCoinsLose()
    {
        Advertisement.TestReady = true;
        // Exactly one purchase's worth, so the first buy leaves 0 coins and the second must fail.
        PlayerPrefsKey.AddGameCoins(G.price_bubbles);
        Play(2);
        CommonDataBubble.current_bull_number = 0;
        Shoot(new Vector3(0, 100, 0), Bubble.Type.Color8);
        Shoot(new Vector3(0, 100, 0), Bubble.Type.Color8);
        Assert.True(Shown("UI Root/Panel_buy_bubble/SetButton"));
        Run("click UI Root/Panel_buy_bubble/Buttonbuy");
        Assert.Equal(0, PlayerPrefsKey.GetGameCoins());
        // Five bubbles: one into the preview, four counted.
        Assert.Equal("4", Text("UI Root/PanelMain/ShootBallNumber"));
        Assert.NotNull(Bm._shooter);
        Run("wait 1");
        // Emptying the shots and despawning the preview makes the next shot end the supply again.
        CommonDataBubble.current_bull_number = 0;
        Bm._next.RemoveForDespawn();
        Bm._next = null;
        Shoot(new Vector3(0, 100, 0), Bubble.Type.Color8);
        Run("click UI Root/Panel_buy_bubble/Buttonbuy");
        Assert.True(Shown("UI Root/PanelNoCoin"));
        // After the no-coin panel the level is lost.
        Run("wait 2.5");
        Assert.True(Shown("UI Root/Panellose"));
        Advertisement.TestReady = false;
    }

    [Fact]
    public void PauseSettingsSavedAndHonouredContinueQuitAndBackKey()
    {
        Play();
        Run("click UI Root/PanelMain/ButtonPause");
        Assert.True(Shown("UI Root/PanelPause"));
        Assert.True(CommonDataBubble.game_is_pause);
        Run("click UI Root/PanelPause/Buttonset");
        Run("click UI Root/PanelSet/Buttonsound");
        Run("click UI Root/PanelSet/Buttonmusic");
        // Default 1 is passed, so a 0 read back proves both toggles were saved off.
        Assert.Equal(0, PlayerPrefs.GetInt("Paopao_Sound", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("Paopao_music", 1));
        Assert.Equal("sound_off", GameObject.Find("UI Root/PanelSet/Buttonsound").GetComponent<UIButton>().normalSprite);
        // The audio sources are taken while paused, before the shot that must stay silent.
        var sources = Object.FindObjectOfType<AudioManager>().GetComponents<AudioSource>();
        Run("click UI Root/PanelSet/Buttonclose");
        Run("wait 1.5");
        Assert.False(CommonDataBubble.game_is_pause);
        Shoot(new Vector3(0, 100, 0), Bubble.Type.None, 0.5f);
        // With sound and music saved off, no source plays even after a shot.
        Assert.DoesNotContain(sources, s => s.isPlaying);

        // The back key opens the quit prompt; No resumes the game.
        Run("key escape");
        Assert.True(Shown("UI Root/PanelQuit/quit_prompt"));
        Run("click UI Root/PanelQuit/Buttonno");
        Run("wait 0.5");
        Assert.False(CommonDataBubble.game_is_pause);
        Run("click UI Root/PanelMain/ButtonPause");
        Run("click UI Root/PanelPause/Buttonexit");
        Run("click UI Root/PanelQuit/Buttonyes");
        Run("wait 0.1");
        // Exit then Yes leaves for the Games scene.
        Assert.Equal("Games", ActiveScene);
    }

    // The rules the jobs rest on, through the board's own searches.
    static T Call<T>(string method, params object[] args)
        => (T)typeof(BubbleManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Bm, args);

    static Bubble Put(int row, int col, Bubble.Type type)
    {
        // The bubble is made at the cell's world centre and registered in the grid, and returned
        // so a test can make it the launcher.
        var b = Bm.GetOneBubbleAtPosition(Misc.IndexToPosition(Bm._boundRect, new Index(row, col)), type);
        Bm._grid.Set(row, col, b);
        return b;
    }

    [Fact]
    public void ChainsFollowTheStaggeredRowsAndUnlinkedBubblesFall()
    {
        Play();
        // The grid starts empty so only the bubbles placed below take part.
        Bm._grid.Reset();
        // Odd rows sit half a cell right: (1,1) touches (0,1) and (0,2) but not (0,0).
        Put(0, 0, Bubble.Type.Color5);
        Put(0, 1, Bubble.Type.Color1);
        Put(0, 2, Bubble.Type.Color1);
        Put(1, 1, Bubble.Type.Color1);
        Put(2, 1, Bubble.Type.Color2);
        Put(2, 2, Bubble.Type.Color81);
        // The launcher is set to the bubble at (1,0), the cell GetChain starts from.
        Bm._shooter = Put(1, 0, Bubble.Type.Color1);
        var chain = Call<List<Index>>("GetChain", new Index(1, 0));
        Assert.Equal((1, 0), (chain[0].row, chain[0].col));
        // Five: (1,0), the 1s at (0,1), (0,2) and (1,1), and the Color81 at (2,2); the 5 at (0,0)
        // and the 2 at (2,1) stay out.
        Assert.Equal(5, chain.Count);
        Assert.DoesNotContain(chain, i => i.row == 0 && i.col == 0);
        Assert.Contains(chain, i => i.row == 2 && i.col == 2);

        // Once (1,0) and (1,1) go, row 2 hangs from nothing and falls, scoring by the drop table.
        Bm._grid.Remove(1, 0);
        Bm._grid.Remove(1, 1);
        float score = CommonDataBubble.current_Fraction;
        // Combo 2 makes the fall score 2 × drops_fraction[2] for the two loose bubbles.
        CommonDataBubble.Combo_number = 2;
        var falling = Bm._grid.Get(2, 1);
        Bm.OnUnlink();
        Assert.Null(Bm._grid.Get(2, 1));
        Assert.Null(Bm._grid.Get(2, 2));
        Assert.NotNull(Bm._grid.Get(0, 0));
        Assert.Equal(score + 2 * G.drops_fraction[2], CommonDataBubble.current_Fraction);
        Assert.NotNull(falling.GetComponent<FallEffect>());
        Run("wait 2");
        // Two seconds later the fallen object has been destroyed, so Unity's bool test is false.
        Assert.False(falling);

        // A freed middle animal at (1,0) takes the shell piece above it at (0,0) along.
        Bm._grid.Reset();
        Put(0, 0, Bubble.Type.Color58);
        Put(1, 0, Bubble.Type.Color55);
        Call<object>("RemoveMiddleFriend", new Index(1, 0));
        Assert.Null(Bm._grid.Get(1, 0));
        Assert.Null(Bm._grid.Get(0, 0));
    }

    [Fact]
    public void ComboTablesGrowTheScoreAndAShortChainResetsTheCombo()
    {
        Play();
        Shoot(new Vector3(-20, 100, 0), Bubble.Type.Color3);
        float first = CommonDataBubble.current_Fraction;
        Assert.Equal(3 * G.destroy_fraction[1] + G.additional_reward[1], first);
        Assert.Equal(1, CommonDataBubble.Combo_number);
        // The 1s at x 120 and 160 with a third: combo 2.
        Shoot(new Vector3(140, 100, 0), Bubble.Type.Color1);
        Assert.Equal(first + 3 * G.destroy_fraction[2] + G.additional_reward[2], CommonDataBubble.current_Fraction);
        // At combo step 2 the reward bar reads 0.4 to three decimals.
        Assert.Equal(0.4f, GameObject.Find("UI Root/PanelMain/RewardProgress").GetComponent<UISprite>().fillAmount, 3);
        // A shot that makes no chain resets the combo to 0 and empties the bar.
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color8);
        Assert.Equal(0, CommonDataBubble.Combo_number);
        Assert.Equal(0f, GameObject.Find("UI Root/PanelMain/RewardProgress").GetComponent<UISprite>().fillAmount);
        // A fifth chain in a row (the 4s at x 40 and 80) scores by the tables' top step, then the combo starts again.
        float before = CommonDataBubble.current_Fraction;
        // Combo 4 makes the next chain the fifth in a row, scored with index 5.
        CommonDataBubble.Combo_number = 4;
        Shoot(new Vector3(60, 100, 0), Bubble.Type.Color4);
        Assert.Equal(before + 3 * G.destroy_fraction[5] + G.additional_reward[5], CommonDataBubble.current_Fraction);
        Assert.Equal(0, CommonDataBubble.Combo_number);
    }

    [Theory]
    [InlineData(0.2f, 0)]
    [InlineData(0.5f, 1)]
    [InlineData(0.9f, 2)]
    [InlineData(1f, 3)]
    public void StarsByScoreThirds(float part, int stars)
    {
        Play();
        // Stars are computed by Manipulationdata from this score: 0.2 gives none, 0.5 one, 0.9
        // only two, so the third needs the full max.
        CommonDataBubble.current_Fraction = CommonDataBubble.max_Fraction * part;
        Call<object>("Manipulationdata");
        Assert.Equal(stars, CommonDataBubble.current_game_star);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    public void EachGameModeLoadsAndWinsOrLosesByItsRule(int level)
    {
        Play(level);
        // The game type read after loading picks which win or lose rule to check.
        int type = CommonDataBubble.current_game_type;
        Assert.False(Bm.iswinorlose);
        int count = Bm._grid.Count;
        // A plain shot must land without ending the game in every mode.
        Shoot(new Vector3(40, 100, 0), Bubble.Type.Color8);
        Assert.False(Bm.iswinorlose);
        Assert.Equal(count + 1, Bm._grid.Count);
        if (type == G.gameTypeOne)
        {
            Run("wait 60");
            Assert.True(Shown("UI Root/Panel_buy_time"));
        }
        else if (type == G.gameTypeSix)
        {
            // The board presses down until its bottom line passes the marker.
            Run("wait 60");
            Assert.True(Shown("UI Root/Panellose"));
        }
        else if (type == G.gameTypeTwo)
        {
            // Removing row 0 and then running OnUnlink drops everything hanging from it, which
            // wins this mode.
            var top = Enumerable.Range(0, G.cols).Select(c => new Index(0, c)).ToList();
            Bm.RemoveBubbles(top, BubbleManager.RemoveType.OtherRemoval);
            Bm.OnUnlink();
            Run("wait 0.2");
            Assert.True(Bm.iswinorlose);
        }
        else if (type == G.gameTypeFour || type == G.gameTypeSeven)
        {
            // The shot landed right of the turning board's centre and turned it.
            Assert.NotEqual(0f, GameObject.Find("-Meshes").transform.eulerAngles.z);
            var all = new List<Index>();
            for (int r = 0; r < G.rows; r++) for (int c = 0; c < G.cols; c++) if (Bm._grid.Get(r, c)) all.Add(new Index(r, c));
            // All occupied cells but the first in reading order are removed, and that is enough to
            // win.
            Bm.RemoveBubbles(all.Skip(1).ToList(), BubbleManager.RemoveType.OtherRemoval);
            Run("wait 0.2");
            Assert.True(Bm.iswinorlose);
        }
        else
        {
            // Animals are removed one at a time until Find returns null, then the win is checked.
            for (var animal = Find(Bubble.Type.Color51); animal != null; animal = Find(Bubble.Type.Color51))
                Bm.RemoveBubbles(new List<Index> { new Index(animal.row, animal.col) }, BubbleManager.RemoveType.OtherRemoval);
            Run("wait 0.2");
            Assert.True(Bm.iswinorlose);
        }
    }
}
