// The draw-line game's scene: its GameManager (run flag) and UIEvents with the exit prompt and the result panel.
using UnityEngine;

static class GameDrawLineScene
{
    [Scene("GameDrawLine")]
    static void Build()
    {
        var manager = new GameObject("GameManager").AddComponent<GameDrawLine.GameManager>();
        var root = new GameObject("UI Root");
        var events = root.AddComponent<UIEvents>();
        events._manager = manager;
        MiniUI.Button(root, "Exit", events, "ButtonIsExitGame");

        events._obj_isexit = MiniUI.Panel(root, "IsExit", false);
        MiniUI.Button(events._obj_isexit, "Yes", events, "ButtonYes");
        MiniUI.Button(events._obj_isexit, "No", events, "ButtonNo");

        events._obj_result = MiniUI.Panel(root, "Result", false);
        MiniUI.Button(events._obj_result, "Back", events, "BackTOSelectGameScene");
        MiniUI.Button(events._obj_result, "Next", events, "LoadNextScene");
        MiniUI.Button(events._obj_result, "Retry", events, "LoadGameScene");
    }
}
