// The insides of the more-apps and download panels, for the scene builders that hold them (the home's more-apps panel, the picker's own games).
using UnityEngine;

public static class MoreAppsPanels
{
    /// <summary>The home's more-apps panel: 40 app buttons named "0".."39" (UIMoreApp reads the name) and its download panel (UIMoreDownLoad).</summary>
    public static void Fill(GameObject moreAppPanel, GameObject downLoadPanel)
    {
        var download = downLoadPanel.AddComponent<UIMoreDownLoad>();
        download.DownLoadPanel = downLoadPanel;
        download.GameName = Child(downLoadPanel, "GameName").AddComponent<UILabel>();
        download.GameIcon = Child(downLoadPanel, "GameIcon").AddComponent<UISprite>();
        download.GamePoster = Child(downLoadPanel, "GamePoster").AddComponent<UITexture>();
        Button(downLoadPanel, "ButtonDownLoad", download, "DownLoad");
        Button(downLoadPanel, "ButtonCloseDownLoad", download, "CloseDownLoadPanel");

        var apps = moreAppPanel.AddComponent<UIMoreApp>();
        apps.DownLoad = download;
        var list = Child(moreAppPanel, "Apps");
        for (int i = 0; i < 40; i++) Button(list, i.ToString(), apps, "ClickMoreApp", i.ToString());
    }

    /// <summary>The picker's own games: a button per game, named by its package id, opening the download panel (UIDownLoad).</summary>
    public static void FillGames(GameObject root)
    {
        var panel = Child(root, "PanelGameDownLoad");
        panel.SetActive(false);
        var download = panel.AddComponent<UIDownLoad>();
        download.DownLoadPanel = panel;
        download.GameName = Child(panel, "GameName").AddComponent<UILabel>();
        download.GameDesLabel = Child(panel, "GameDes").AddComponent<UILabel>();
        download.GameIcon = Child(panel, "GameIcon").AddComponent<UISprite>();
        download.GamePoster = Child(panel, "GamePoster").AddComponent<UITexture>();
        Button(panel, "ButtonDownLoad", download, "DownLoad");
        Button(panel, "ButtonCloseDownLoad", download, "CloseDownLoadPanel");

        var list = Child(root, "OwnGames");
        foreach (var link in download.GamesList) Button(list, link, download, "OpenDownLoadPanel", link);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static void Button(GameObject parent, string name, MonoBehaviour target, string method, string argument = null)
    {
        var del = new EventDelegate(target, method);
        if (argument != null) del.parameters[0].value = argument;
        Child(parent, name).AddComponent<UIButton>().onClick.Add(del);
    }
}
