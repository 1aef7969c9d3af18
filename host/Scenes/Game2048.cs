// The 2048 scene: the Game board with its tile and cell prefabs, the score labels and the game-over and exit panels.
using UnityEngine;

static class Game2048Scene
{
    [Scene("Game2048")]
    static void Build()
    {
        var game = new GameObject("Game2048").AddComponent<Game2048.Game>();
        game.slider = MiniUI.Prefab("Tile", go =>
        {
            go.tag = "Tile";
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<Tile>();
            go.AddComponent<TileAnimator>();
        });
        game.cell = MiniUI.Prefab("Cell", go => go.AddComponent<MeshRenderer>());

        var root = new GameObject("UI Root");
        game._text_Score = MiniUI.Label(root, "Score");
        game._text_coin = MiniUI.Label(root, "Coin");
        game._text_Best = MiniUI.Label(root, "Best");
        MiniUI.Button(root, "Restart", game, "RestartGame");
        MiniUI.Button(root, "Exit", game, "ButtonIsExitGame");

        game.Game_Over = MiniUI.Panel(root, "Game_Over", false);
        game._text_over_score = MiniUI.Label(game.Game_Over, "Score");
        game._text_over_coin = MiniUI.Label(game.Game_Over, "Coin");
        game._text_over_bestscore = MiniUI.Label(game.Game_Over, "Best");
        MiniUI.Button(game.Game_Over, "Restart", game, "RestartGame");
        MiniUI.Button(game.Game_Over, "Exit", game, "ExitGame");

        game.Game_IsExit = MiniUI.Panel(root, "Game_IsExit", false);
        MiniUI.Button(game.Game_IsExit, "Yes", game, "ButtonYes");
        MiniUI.Button(game.Game_IsExit, "No", game, "ButtonNo");
    }
}
