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
        games.LoadingPanel = Kit.Child(root, "LoadingPanel", false);
        games.LoadAniPanel = Kit.Child(root, "LoadAniPanel", false);
        foreach (var name in MiniGames) Kit.PlainButton(root, name, games, "SelectGames", name);
        Kit.PlainButton(root, "Back", games, "ExitGames");

        games.NoEnergyPanel = Kit.Child(root, "NoEnergyPanel", false);
        games.Content = Kit.Label(games.NoEnergyPanel, "Content");
        games.Video = Kit.PlainButton(games.NoEnergyPanel, "Video", games, "WatchTv");
        games.CostCoin = Kit.PlainButton(games.NoEnergyPanel, "CostCoin", games, "BuyEnergy");
        Kit.PlainButton(games.NoEnergyPanel, "Close", games, "CloseEnergy");
        MoreAppsPanels.FillGames(root);
    }
}
