using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The bubble shooter's hanging board (level 11), rotating sub-boards (level 12), bomb generator (13),
// bounce wall (14) and energy track (15).
public class BoardTests : GameTest
{
    static CreateMesh Hanging => Bm.createMesh;

    public BoardTests()
    {
        CommonDataBubble.game_music = 1;
        CommonDataBubble.game_sound = 1;
    }

    // The bubble game from the picker's button at a level, with the board scrolled in and a bubble loaded.
    static void Play(int level)
    {
        StartAt("Games");
        Run("click UI Root/BubbleGame");
        Run("wait 0.1");
        CommonDataBubble.level_number = level;
        Bm.LoadNextLevel();
        Run("wait 5");
    }

    // Aims at a world point with the launcher's bubble given this colour, releases, and waits.
    static void Shoot(Vector3 at, Bubble.Type colour, float wait = 1.5f)
    {
        Bm._shooter.type = colour;
        var screen = Camera.main.WorldToScreenPoint(at);
        Run($"touch began {screen.x} {screen.y}");
        Run($"touch ended {screen.x} {screen.y}");
        Run($"wait {wait}");
    }

    static Vector3 At(Bubble b) => b.transform.position;

    // Steps frames until the condition holds (at most five seconds).
    static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 150 && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.1f, $"{expected} != {actual}");

    static int Count(Bubble.Type type)
    {
        int n = 0;
        for (int r = 0; r < G.rows; r++)
            for (int c = 0; c < G.cols; c++)
                if (Bm._grid.Get(r, c)?.type == type) n++;
        return n;
    }

    static object Call(object target, string method, params object[] args)
        => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

    // A bubble of a type placed on a sub-board's square and cell.
    static Bubble Put(MoveBubbleGrid grid, GameObject square, int row, int col, Bubble.Type type)
    {
        var b = Bm.GetOneBubbleAtPosition(square.transform.position, type);
        grid.Set(row, col, b);
        return b;
    }

    [Fact]
    public void HangingBoardTakesShotsPopsChainsDropsLooseBubblesAndSizesItsSideColliders()
    {
        Play(11);
        Assert.True(Bm.CreateParent.activeSelf);
        Assert.Equal(2, Hanging.hinges.Count);
        var box = Hanging.boxGrid;
        Assert.Equal(Color(Bubble.Type.Color2), box.Get(0, 5).render.sprite);

        // A shot beside the +3 bubble takes it away with the shot and gives three shots.
        Shoot(At(box.Get(3, 5)), Bubble.Type.Color8);
        Assert.Null(box.Get(3, 5));
        Assert.Equal(28 + 3, CommonDataBubble.current_bull_number);

        // A third 3 under the two of the stem pops them; the 4 and the animal hanging from it fall, the animal saved.
        var hanging4 = box.Get(2, 5);
        Shoot(At(box.Get(2, 4)), Bubble.Type.Color3, 0);
        Until(() => box.Get(2, 4) == null);
        Assert.Null(box.Get(1, 4));
        Assert.Null(box.Get(2, 4));
        Assert.Null(box.Get(2, 6));
        Assert.NotNull(hanging4.GetComponent<FallEffect>());
        float score = 3 * G.destroy_fraction[1] + G.additional_reward[1] + 2 * G.drops_fraction[1];
        Assert.Equal(score, CommonDataBubble.current_Fraction);
        Assert.Equal(score.ToString(), Text("UI Root/PanelMain/levelScore"));
        Run("wait 1");
        Assert.Equal("01/02", Text("UI Root/PanelMain/TargetCount/Score"));
        // The colliders reach from the middle to the widest bubbles still held: cols 3 to 6 of row 0.
        var left = Hanging.ColliderOne.GetComponent<BoxCollider2D>();
        var right = Hanging.ColliderTwo.GetComponent<BoxCollider2D>();
        Assert.Equal(new Vector2(1.5f * 2 * G.radius, 1), left.size);
        Assert.Equal(new Vector2(-1.5f * G.radius - G.radius, 0), left.offset);
        Assert.Equal(new Vector2(G.radius, 1), right.size);

        // The next chain in a row scores by the second combo step and narrows the left collider.
        Shoot(At(box.Get(0, 4)) + new Vector3(10, -35, 0), Bubble.Type.Color1);
        Assert.Null(box.Get(0, 3));
        Assert.Equal(2, CommonDataBubble.Combo_number);
        score += 3 * G.destroy_fraction[2] + G.additional_reward[2];
        Assert.Equal(score.ToString(), Text("UI Root/PanelMain/levelScore"));
        Assert.Equal(new Vector2(G.radius, 1), left.size);

        // A fifth chain in a row scores by the tables' top step, then the combo starts again.
        box.ResetBox();
        foreach (int c in new[] { 2, 3, 4 }) Put(box, Hanging.GetSquare(0, c), 0, c, Bubble.Type.Color2);
        CommonDataBubble.Combo_number = 4;
        Call(Hanging, "OnChain", new Index(0, 3));
        score += 3 * G.destroy_fraction[5] + G.additional_reward[5];
        Assert.Equal(score.ToString(), Text("UI Root/PanelMain/levelScore"));
        Assert.Equal(0, CommonDataBubble.Combo_number);
    }

    static Sprite Color(Bubble.Type type) => Bm.getBubbleSprite(type);

    [Fact]
    public void RotatingSubBoardTurnsPopsAndDropsOnceItsCoreHangsAlone()
    {
        Play(12);
        Assert.Equal(new List<int> { 6, 6 }, Bm.moveListEdit);
        var board = Bm.MoveControlList[0];
        var other = Bm.MoveControlList[1];

        // The -3 bubble under the ring: the shot turns the board and takes three shots away.
        Shoot(At(board.boxGrid.Get(6, 5)), Bubble.Type.Color8, 2.5f);
        Assert.Null(board.boxGrid.Get(6, 5));
        Assert.Equal(28 - 3, CommonDataBubble.current_bull_number);
        Assert.NotEqual(0f, board.transform.eulerAngles.z);

        // A seventh 1 pops the ring round the core; the core and the 2 above fall, and the board gives up its slot.
        var core = board.boxGrid.Get(4, 5);
        Shoot(At(board.boxGrid.Get(5, 4)) + new Vector3(0, -20, 0), Bubble.Type.Color1, 0);
        Until(() => Bm.moveList[0] == null);
        float score = 7 * G.destroy_fraction[1] + G.additional_reward[1] + 2 * G.drops_fraction[1];
        Assert.Equal(score.ToString(), Text("UI Root/PanelMain/levelScore"));
        Assert.Equal(score, CommonDataBubble.current_Fraction);
        Assert.NotNull(core.GetComponent<FallEffect>());
        Assert.Equal(new List<int> { -1, 6 }, Bm.moveListEdit);
        Assert.Equal(6, Bm.rowOfMoveR);
        Assert.True(CommonDataBubble.moveModeAlive);
        Run("wait 5");
        Assert.False(board);
        Assert.True(other);
        Assert.NotNull(other.boxGrid.Get(4, 5));
        // Its fifth chain in a row scores by the tables' top step, then the combo starts again.
        foreach (int c in new[] { 2, 3, 4 }) Put(other.boxGrid, other.GetSquare(0, c), 0, c, Bubble.Type.Color2);
        CommonDataBubble.Combo_number = 4;
        Bm._shooter.type = Bubble.Type.Color2;
        Call(other, "OnChain", new Index(0, 3));
        score += 3 * G.destroy_fraction[5] + G.additional_reward[5];
        Assert.Equal(score, CommonDataBubble.current_Fraction);
        Assert.Equal(0, CommonDataBubble.Combo_number);

        // A ball back from the pool after sitting on the turned board flies straight up as aimed.
        var shot = Bm._shooter;
        Shoot(shot.transform.position + new Vector3(0, 300, 0), Bubble.Type.Color8, 0.4f);
        Near(new Vector3(0, -25, 0), shot.transform.position);
    }

    [Fact]
    public void BombGeneratorTurnsAStepPerShotStepsBackWhenHitAndEveryFourthStepMakesThreeBombs()
    {
        Play(13);
        var generator = Bm.ball_98_list[0];
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color5);
        Assert.Equal(300f, generator.Center.localEulerAngles.z, 1);
        Assert.Equal(1f, generator.UpAni["ball_98_ani"].speed);

        // A shot beside its lower part counts as a hit on the generator: one step back.
        Shoot(At(Bm._grid.Get(3, 4)), Bubble.Type.Color6);
        Assert.Equal(0f, generator.Center.localEulerAngles.z, 1);
        Assert.Equal(-1f, generator.UpAni["ball_98_ani"].speed);

        Shoot(new Vector3(200, 100, 0), Bubble.Type.Color7);
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color8);
        Shoot(new Vector3(200, 100, 0), Bubble.Type.Color5);
        Assert.Equal(0, Count(Bubble.Type.Color34));
        Shoot(new Vector3(-200, 100, 0), Bubble.Type.Color6, 0);
        Until(() => Count(Bubble.Type.Color34) == 3);
        var bombs = Enumerable.Range(0, 4).SelectMany(r => Enumerable.Range(0, 11).Select(c => Bm._grid.Get(r, c)))
            .Where(b => b?.type == Bubble.Type.Color34).ToList();
        Assert.All(bombs, b => Assert.NotEqual(Color(Bubble.Type.Color34), b.render.sprite));
        Run("wait 1.2");
        Assert.All(bombs, b => Assert.Equal(Color(Bubble.Type.Color34), b.render.sprite));
    }

    [Fact]
    public void BounceWallReflectsTheShotOffItsFaceAndPulses()
    {
        Play(14);
        var wall = Bm._grid.Get(4, 5);
        var child = wall.transform.Find("child");
        var shot = Bm._shooter;
        int count = Bm._grid.Count;
        Shoot(At(wall) + new Vector3(-10, 17, 0), Bubble.Type.Color8, 0);
        Until(() => Bm._dx < -0.5f);
        // Straight up onto the wall turned 60 degrees: off at about 150 degrees, up to the left.
        Assert.Equal(-0.85f, Bm._dx, 1);
        Assert.Equal(0.52f, Bm._dy, 1);
        float pulse = 0;
        for (int i = 0; i < 10; i++) { Engine.Step(); pulse = Mathf.Max(pulse, child.localScale.x); }
        Assert.Equal(1.2f, pulse, 2);
        Assert.Equal(Vector3.one, child.localScale);
        Run("wait 1");
        Assert.Equal(count + 1, Bm._grid.Count);
        Assert.True(shot.transform.position.x < -150);
    }

    [Fact]
    public void EnergyTrackCatchesTheShotRunsItUpTheTrackAndSendsItOnUpRight()
    {
        Play(15);
        var catcher = Bm._grid.Get(5, 8).transform.Find("EnergyCon").GetComponent<EnergyMoveControl>();
        var shot = Bm._shooter;
        int count = Bm._grid.Count;
        Shoot(At(Bm._grid.Get(5, 8)) + new Vector3(-20, 10, 0), Bubble.Type.Color8, 0);
        Until(() => Bm._shooterEnergy);
        Assert.True(shot.isEnergyCollision);
        Assert.False(catcher.ForceEable);
        Run("wait 0.1");
        Near(catcher.moveCenter.position, shot.transform.position);
        Run("wait 0.1");
        Near(catcher.moveUp.position + new Vector3(20, 20, 0), shot.transform.position);
        Assert.Equal((0.5f, 0.7f), (Bm._dx, Bm._dy));
        Run("wait 1");
        Assert.True(catcher.ForceEable);
        Assert.False(Bm._shooterEnergy);
        Assert.Equal(count + 1, Bm._grid.Count);
    }

    // The rules the two boards hold apart from the main board.
    [Fact]
    public void SubBoardsKeepBubblesLinkedToTheirAnchorCellAndLosingTheHangingAnchorDropsIt()
    {
        Play(11);
        var box = Hanging.boxGrid;
        box.ResetBox();
        // Row 0 holds nothing up by itself: only what reaches the anchor (0,5) stays.
        Put(box, Hanging.GetSquare(0, 0), 0, 0, Bubble.Type.Color1);
        Put(box, Hanging.GetSquare(0, 5), 0, 5, Bubble.Type.Color2);
        var held = Put(box, Hanging.GetSquare(1, 5), 1, 5, Bubble.Type.Color3);
        var unlinked = (List<Index>)Call(Hanging, "GetUnlinked");
        Assert.Equal(new[] { (0, 0) }, unlinked.Select(i => (i.row, i.col)));
        Hanging.RemoveBubbles(new List<Index> { new Index(0, 5) }, CreateMesh.RemoveType.OtherRemoval);
        Assert.False(CommonDataBubble.moveModeAlive);
        Assert.False(Hanging.ColliderOne.activeSelf);
        Assert.NotNull(held.GetComponent<FallEffect>());
        Assert.Null(box.Get(1, 5));

        // A turning board is held by its pivot (4,5): the core there stays through its one neighbour (5,5).
        CommonDataBubble.level_number = 12;
        Bm.LoadNextLevel();
        var board = Bm.MoveControlList[0];
        board.boxGrid.ResetBox();
        foreach (var (r, c, t) in new[] { (4, 5, Bubble.Type.Color15), (5, 5, Bubble.Type.Color1), (6, 5, Bubble.Type.Color2), (8, 5, Bubble.Type.Color3) })
            Put(board.boxGrid, board.GetSquare(r, c), r, c, t);
        Assert.Equal(new[] { (8, 5) }, board.GetUnlinkedRotate().Select(i => (i.row, i.col)));
    }

    [Fact]
    public void SubBoardGridsSpanTheirOwnRowsAndTheirSpecialsWorkInThem()
    {
        Play(11);
        var box = Hanging.boxGrid;
        // The hanging board has G.moverows (100) rows, far below the main board's 20.
        var deep = Put(box, Hanging.GetSquare(60, 3), 60, 3, Bubble.Type.Color1);
        Assert.Same(deep, box.Get(60, 3));

        // A 36 on an odd row fills the empty cells round it with the shot's colour, all in the board's own grid.
        box.ResetBox();
        Put(box, Hanging.GetSquare(1, 5), 1, 5, Bubble.Type.Color36);
        Bm._shooter.type = Bubble.Type.Color4;
        Call(Hanging, "AddBull", new Index(1, 5));
        Assert.Equal(Bubble.Type.Color4, box.Get(2, 5)?.type);
        Assert.Equal(Bubble.Type.Color4, box.Get(0, 6)?.type);
        Assert.Null(Bm._grid.Get(2, 5));

        // A two-way freeze near the right edge stops its right sweep at the edge and still sweeps left.
        box.ResetBox();
        Put(box, Hanging.GetSquare(2, 9), 2, 9, Bubble.Type.Color43);
        Put(box, Hanging.GetSquare(2, 7), 2, 7, Bubble.Type.Color2);
        Call(Hanging, "ColdEruptionCenter", new Index(2, 9));
        Assert.Equal(Bubble.Type.Color38, box.Get(2, 7).type);
        Assert.NotNull(box.Get(2, 6));
        Assert.Null(Bm._shooter);
        // Odd rows end one cell sooner.
        Put(box, Hanging.GetSquare(1, 8), 1, 8, Bubble.Type.Color43);
        Call(Hanging, "ColdEruptionCenter", new Index(1, 8));
        Assert.Equal(Bubble.Type.Color38, box.Get(1, 9)?.type);
        Assert.Null(box.Get(1, 10));

        // A turning board has 12 rows: a cell past them is off its grid.
        CommonDataBubble.level_number = 12;
        Bm.LoadNextLevel();
        var grid = Bm.MoveControlList[0].boxGrid;
        grid.Set(12, 3, deep);
        Assert.Null(grid.Get(12, 3));
    }
}
