// The 2048 scene: the Game board with its tile and cell prefabs, the score labels and the game-over and exit panels.
using UnityEngine;

/// <summary>
/// Builds the 2048 scene: one Game object gets its tile and cell prefabs and its labels and buttons
/// under "UI Root", where the game-over and exit panels start hidden.
/// </summary>
static class Game2048Scene
{
    [Scene("Game2048")]
    static void Build()
    {
        var game = new GameObject("Game2048").AddComponent<Game2048.Game>();
        // The tile prefab is tagged "Tile" and carries a mesh, a box collider and the Tile and
        // TileAnimator scripts; game.slider holds it.
        game.slider = Kit.Prefab("Tile", go =>
        {
            go.tag = "Tile";
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            go.AddComponent<Tile>();
            go.AddComponent<TileAnimator>();
        });
        game.cell = Kit.Prefab("Cell", go => go.AddComponent<MeshRenderer>());

        var root = new GameObject("UI Root");
        game._text_Score = Kit.Label(root, "Score");
        game._text_coin = Kit.Label(root, "Coin");
        game._text_Best = Kit.Label(root, "Best");
        Kit.PlainButton(root, "Restart", game, "RestartGame");
        Kit.PlainButton(root, "Exit", game, "ButtonIsExitGame");

        // The game-over labels share names with the root's but differ by path, e.g. "UI
        // Root/Game_Over/Score" against "UI Root/Score".
        game.Game_Over = Kit.Child(root, "Game_Over", false);
        game._text_over_score = Kit.Label(game.Game_Over, "Score");
        game._text_over_coin = Kit.Label(game.Game_Over, "Coin");
        game._text_over_bestscore = Kit.Label(game.Game_Over, "Best");
        Kit.PlainButton(game.Game_Over, "Restart", game, "RestartGame");
        Kit.PlainButton(game.Game_Over, "Exit", game, "ExitGame");

        // The exit panel's Yes and No buttons go to ButtonYes and ButtonNo.
        game.Game_IsExit = Kit.Child(root, "Game_IsExit", false);
        Kit.PlainButton(game.Game_IsExit, "Yes", game, "ButtonYes");
        Kit.PlainButton(game.Game_IsExit, "No", game, "ButtonNo");
    }
}
