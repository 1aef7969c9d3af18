// Shared set-up: each test gets a fresh engine, its own PlayerPrefs file and a fixed Random seed.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsFile);
        Engine.Reset();
        Engine.ThrowExceptions = true;
        UnityEngine.Random.InitState(1);
        Program.RegisterScenes();
    }

    /// <summary>Starts the game at a scene through the host's builders.</summary>
    protected static void StartAt(string scene) => Program.Start(scene);
    protected static string Run(string command) => Program.Execute(command);
    protected static string ActiveScene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static GameObject Go(string path) => GameObject.Find(path);
    protected static bool Shown(string path) => Go(path) != null;
    protected static string Text(string path) => Go(path).GetComponent<UILabel>().text;
    protected static BubbleManager Bm => Go("Controller").GetComponent<BubbleManager>();
    protected static bool InState(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    protected static Vector2 OnScreen(Vector3 world, Camera camera = null)
    {
        var p = (camera ?? Camera.main).WorldToScreenPoint(world);
        return new Vector2(p.x, p.y);
    }

    protected static void Mouse(string action, Vector2 p) => Run(FormattableString.Invariant($"mouse {action} {p.x} {p.y}"));

    /// <summary>The home scene's statics that outlive a scene (as in Unity): room changes, level-up and the ads, started afresh.</summary>
    protected static void ResetHome()
    {
        PlayerPrefsKey.changeRoomNumber = 0;
        PlayerPrefsKey.changeRoomShowAdsNumber = 0;
        PlayerPrefsKey.IsUpGrade = false;
        Advertisement.TestReady = false;
        Advertisement.TestResult = ShowResult.Failed;
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
