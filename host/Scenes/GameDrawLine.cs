// The draw-line game's scene: its GameManager (run flag) and UIEvents with the exit prompt and the result panel.
using UnityEngine;

static class GameDrawLineScene
{
    [Scene("GameDrawLine")]
    static void Build()
    {
        // The manager is created first so that the UIEvents on the UI root can be handed a
        // reference to it.
        var manager = new GameObject("GameManager").AddComponent<GameDrawLine.GameManager>();
        var root = new GameObject("UI Root");
        var events = root.AddComponent<UIEvents>();
        events._manager = manager;
        // EventDelegate resolves the handler by the method name given here, so each string passed
        // to PlainButton must match a UIEvents method exactly.
        Kit.PlainButton(root, "Exit", events, "ButtonIsExitGame");

        // The exit prompt starts hidden, and its Yes and No buttons target the same UIEvents as
        // the Exit button.
        events._obj_isexit = Kit.Child(root, "IsExit", false);
        Kit.PlainButton(events._obj_isexit, "Yes", events, "ButtonYes");
        Kit.PlainButton(events._obj_isexit, "No", events, "ButtonNo");

        // The result panel starts hidden, and its three buttons call the Back, Next and Retry
        // handlers.
        events._obj_result = Kit.Child(root, "Result", false);
        Kit.PlainButton(events._obj_result, "Back", events, "BackTOSelectGameScene");
        Kit.PlainButton(events._obj_result, "Next", events, "LoadNextScene");
        Kit.PlainButton(events._obj_result, "Retry", events, "LoadGameScene");
    }
}
