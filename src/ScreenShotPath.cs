using System.IO;
using UnityEngine;

/// <summary>
/// The folder screenshots are saved in; it ends with a separator because file names are appended
/// to it.
/// </summary>
public static class ScreenShotPath
{
    public static string persistentDataPath
    {
        get { return Path.Combine(Application.persistentDataPath, "ScreenShots") + Path.DirectorySeparatorChar; }
    }
}
