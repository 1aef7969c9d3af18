// Shared set-up: each test gets a fresh engine, its own PlayerPrefs file and a fixed Random seed.
using System;
using System.IO;
using UnityEngine;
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

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(PrefsFile);
    }
}
