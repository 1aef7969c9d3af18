// The brick game's scene: a top-down camera, GameBreakManager with its panels and labels, the paddle, a ball, the walls and the bricks (two drop power-ups).
using UnityEngine;

/// <summary>
/// Builds the brick game seen from above: the manager with its panels and labels, the paddle, three
/// walls, one ball and fifteen bricks, two of which drop power-ups.
/// </summary>
static class GameBreakScene
{
    [Scene("GameBreak")]
    static void Build()
    {
        // The camera sits 40 units above the board and looks straight down, so the board lies in
        // the x-z plane with z pointing up on screen.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 40, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        var view = camera.AddComponent<Camera>();
        view.orthographic = true;
        // Size 36 shows z from -36 to 36, a 72-unit-tall view.
        view.orthographicSize = 36;
        camera.AddComponent<PlayMusic>().BackgroundMusic = Resources.Load<AudioClip>("GameBreak/Music");

        var manager = new GameObject("GameBreakManager").AddComponent<GameBreakManager>();
        manager.FeedbackText = new GameObject("FeedbackText").AddComponent<GUIText>();
        manager.GameNotStartedText = "Tap to start";
        manager.GameCompletedText = "Completed!";
        manager.GameFailedText = "Failed!";
        manager.StartSound = Resources.Load<AudioClip>("GameBreak/Start");
        manager.FailedSound = Resources.Load<AudioClip>("GameBreak/Failed");

        var root = new GameObject("UI Root");
        manager._objmain = Kit.Child(root, "Main");
        manager.label_score = Kit.Label(manager._objmain, "Score");
        manager.label_best_score = Kit.Label(manager._objmain, "Best");
        manager.label_coin = Kit.Label(manager._objmain, "Coin");
        Kit.PlainButton(manager._objmain, "Exit", manager, "ButtonIsExitGame");
        manager._objresult = Kit.Child(root, "Result");
        manager.win_you_score = Kit.Label(manager._objresult, "Score");
        manager.win_you_coin = Kit.Label(manager._objresult, "Coin");
        manager.win_best_score = Kit.Label(manager._objresult, "Best");
        Kit.PlainButton(manager._objresult, "Restart", manager, "Restart");
        Kit.PlainButton(manager._objresult, "Back", manager, "BackTOSelectGameScene");
        manager._objissure = Kit.Child(root, "IsSure");
        Kit.PlainButton(manager._objissure, "Yes", manager, "ButtonYes");
        Kit.PlainButton(manager._objissure, "No", manager, "ButtonNo");

        var hitSound = Resources.Load<AudioClip>("GameBreak/Hit");
        // The paddle is 6 wide at z -28, 8 units above the bottom edge of the view.
        var paddle = Solid("Paddle", new Vector3(0, 0, -28), new Vector3(6, 1, 1));
        paddle.AddComponent<MeshRenderer>();
        paddle.AddComponent<Paddle>();
        paddle.AddComponent<EmitParticlesOnHit>();
        paddle.AddComponent<PlaySoundOnHit_Simple>().Sound = hitSound;
        // Side walls at x ±21 run 80 along z; the top wall at z 34 is 44 wide, spanning x -22 to
        // 22 across both side walls.
        foreach (var wall in new[] { Solid("WallLeft", new Vector3(-21, 0, 0), new Vector3(1, 1, 80)),
                                     Solid("WallRight", new Vector3(21, 0, 0), new Vector3(1, 1, 80)),
                                     Solid("WallTop", new Vector3(0, 0, 34), new Vector3(44, 1, 1)) })
            wall.AddComponent<PlaySoundOnHit_Simple>().Sound = hitSound;

        // One ball prefab serves the starting ball, placed 2 units above the paddle, and the
        // ExtraBall power-up.
        var ball = BallPrefab();
        Object.Instantiate(ball, new Vector3(0, 0, -26), Quaternion.identity).name = "Ball";

        // A single 0.3-long "Woggle" clip is shared by all bricks; with playAutomatically off it
        // plays only when called.
        var woggle = new AnimationClip { name = "Woggle", length = 0.3f };
        var extraBall = PowerUp("ExtraBall", go => go.AddComponent<ExtraBall>().BallPrefab = ball);
        var grow = PowerUp("Grow", go => go.AddComponent<ChangeSize>().SizeIncrease = new Vector3(3, 0, 0));
        // Fifteen bricks in 3 rows of 5: x = -12 + 6·col gives -12..12 and z = 14 + 4·row gives
        // 14, 18, 22; at 5 by 2 each, that leaves 1-unit gaps in x and 2-unit gaps in z.
        for (int row = 0; row < 3; row++)
            for (int col = 0; col < 5; col++)
            {
                var brick = Solid("Brick" + row + "_" + col, new Vector3(-12 + 6 * col, 0, 14 + 4 * row), new Vector3(5, 1, 2));
                brick.AddComponent<MeshRenderer>();
                var animation = brick.AddComponent<Animation>();
                animation.playAutomatically = false;
                animation.clip = woggle;
                // FallDown follows a checkerboard: Brick0_0 and Brick1_1 (even row+col) get it,
                // Brick0_1 does not.
                brick.AddComponent<Block>().FallDown = (row + col) % 2 == 0;
                brick.AddComponent<PlaySoundOnHit_Pitch>().Sound = hitSound;
                // Only row 0's columns 1 and 3 drop power-ups: column 1 an ExtraBall, column 3 a
                // Grow.
                if (row == 0 && (col == 1 || col == 3))
                    brick.AddComponent<DropPowerUpOnHit>().effect_obj = col == 1 ? extraBall : grow;
            }
    }

    /// <summary>
    /// Gives a box collider sized by the scale but no renderer; callers add one where needed.
    /// </summary>
    static GameObject Solid(string name, Vector3 position, Vector3 scale)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.localScale = scale;
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// The ball's rigidbody has gravity off so it moves only from its own velocity and collisions.
    /// </summary>
    static GameObject BallPrefab() => Kit.Prefab("Ball", go =>
    {
        go.AddComponent<SphereCollider>();
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<MeshRenderer>();
        go.AddComponent<Ball>();
    });

    // A falling pick-up: a kinematic trigger box that PowerUpBase moves toward the paddle.
    static GameObject PowerUp(string name, System.Action<GameObject> kind) => Kit.Prefab(name, go =>
    {
        var body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<MeshRenderer>();
        // kind runs first so GetComponent finds the ExtraBall or ChangeSize script it added; if
        // that script were not a PowerUpBase, powerUp would be null and the next line would throw.
        kind(go);
        var powerUp = go.GetComponent<PowerUpBase>();
        powerUp.Sound = Resources.Load<AudioClip>("GameBreak/PowerUp");
        powerUp.DropSpeed = 15;
    });
}
