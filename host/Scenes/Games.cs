// The mini-game picker ("Games"): UIGames with its loading and energy panels and one button per mini-game scene.
using UnityEngine;

static class GamesScene
{
    // Scene names the picker's buttons pass to UIGames.SelectGames (each has a builder in host/Scenes).
    public static readonly string[] MiniGames = { "BubbleGame", "Game2048", "GameBreak", "Piano", "MusicGame", "GameDrawLine", "Zigzag" };

    // MainLayerManager's no-life exit names the picker "SmallGamesScene".
    [Scene("Games", "SmallGamesScene")]
    static void Build()
    {
        var root = new GameObject("UI Root");
        var games = root.AddComponent<UIGames>();
        games.LoadingPanel = MiniUI.Panel(root, "LoadingPanel", false);
        games.LoadAniPanel = MiniUI.Panel(root, "LoadAniPanel", false);
        foreach (var name in MiniGames) MiniUI.Button(root, name, games, "SelectGames", name);
        MiniUI.Button(root, "Back", games, "ExitGames");

        games.NoEnergyPanel = MiniUI.Panel(root, "NoEnergyPanel", false);
        games.Content = MiniUI.Label(games.NoEnergyPanel, "Content");
        games.Video = MiniUI.Button(games.NoEnergyPanel, "Video", games, "WatchTv");
        games.CostCoin = MiniUI.Button(games.NoEnergyPanel, "CostCoin", games, "BuyEnergy");
        MiniUI.Button(games.NoEnergyPanel, "Close", games, "CloseEnergy");
        MoreAppsPanels.FillGames(root);
    }
}

/// <summary>What the mini-game scenes' inspectors hold: NGUI panels, labels and buttons wired to a handler.</summary>
static class MiniUI
{
    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Panel(GameObject parent, string name, bool active = true)
    {
        var go = Child(parent, name);
        go.SetActive(active);
        return go;
    }

    public static UILabel Label(GameObject parent, string name) => Child(parent, name).AddComponent<UILabel>();

    // A button whose onClick calls target.method, with an optional argument as the inspector sets it.
    public static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method, object argument = null)
    {
        var go = Child(parent, name);
        var del = new EventDelegate(target, method);
        if (argument != null) del.parameters[0].value = argument;
        go.AddComponent<UIButton>().onClick.Add(del);
        return go;
    }

    // A blank prefab (an asset: never awake, not in the scene).
    public static GameObject Prefab(string name, System.Action<GameObject> fill)
    {
        using (Engine.AssetScope())
        {
            var go = new GameObject(name);
            fill(go);
            return go;
        }
    }
}
