// The insides of the more-apps and download panels, for the scene builders that hold them (the home's more-apps panel, the picker's own games).
using UnityEngine;
using static Kit;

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
        PlainButton(downLoadPanel, "ButtonDownLoad", download, "DownLoad");
        PlainButton(downLoadPanel, "ButtonCloseDownLoad", download, "CloseDownLoadPanel");

        var apps = moreAppPanel.AddComponent<UIMoreApp>();
        apps.DownLoad = download;
        var list = Child(moreAppPanel, "Apps");
        for (int i = 0; i < 40; i++) PlainButton(list, i.ToString(), apps, "ClickMoreApp", i.ToString());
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
        PlainButton(panel, "ButtonDownLoad", download, "DownLoad");
        PlainButton(panel, "ButtonCloseDownLoad", download, "CloseDownLoadPanel");

        var list = Child(root, "OwnGames");
        foreach (var link in download.GamesList) PlainButton(list, link, download, "OpenDownLoadPanel", link);
    }
}
