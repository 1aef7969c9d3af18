// The music game's scene: MainMenu and GuitarGameplay with a two-song playlist, the SongPlayer and its IMGUI pause menu, and the menu panels.
using UnityEngine;

static class MusicGameScene
{
    /// <summary>
    /// Runs the build by hand: it adds the player, gameplay, pause menu and main menu to one
    /// object, then wires the UI buttons to them.
    /// </summary>
    [Scene("MusicGame")]
    static void Build()
    {
        var go = new GameObject("MusicGame");
        // Turned off so the source stays silent when the object wakes.
        go.AddComponent<AudioSource>().playOnAwake = false;
        go.AddComponent<SongPlayer>();
        var gameplay = go.AddComponent<GuitarGameplay>();
        // Resources.Load returns null when no asset exists at the path, so a song entry can end up
        // with a null Clip.
        gameplay.Playlist = new[]
        {
            new SongData { Name = "Song 1", Clip = Resources.Load<AudioClip>("Songs/Song1") },
            new SongData { Name = "Song 2", Clip = Resources.Load<AudioClip>("Songs/Song2") },
        };
        var pause = go.AddComponent<InGameMenu>();
        // A fresh skin is created at run time; only its button height is changed from the
        // defaults.
        pause.CustomSkin = ScriptableObject.CreateInstance<GUISkin>();
        pause.CustomSkin.button.fixedHeight = 80;
        pause.TextStyle = new GUIStyle();
        var menu = go.AddComponent<MainMenu>();

        var root = new GameObject("UI Root");
        menu.play_panel = Kit.Child(root, "PlayPanel", false);
        Kit.PlainButton(menu.play_panel, "Start", menu, "PlayStartGame");
        // Pause hangs from the root rather than from either panel, so it stays reachable; ShowMenu
        // sets isVisible and then calls OnShowMenu.
        Kit.PlainButton(root, "Pause", pause, "ShowMenu");
        menu.finished_panel = Kit.Child(root, "FinishedPanel", false);
        Kit.PlainButton(menu.finished_panel, "Restart", menu, "RestartGame");
        Kit.PlainButton(menu.finished_panel, "Back", menu, "EndLittleGame");
    }
}
