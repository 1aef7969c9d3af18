using UnityEngine;

/// <summary>
/// Folder the screenshots are saved in. It ends with a separator, because ScreenShotControl appends
/// the file name directly.
/// </summary>
public static class ScreenShotPath
{
	public static string persistentDataPath
	{
		get { return Application.persistentDataPath + "/Screenshots/"; }
	}
}
