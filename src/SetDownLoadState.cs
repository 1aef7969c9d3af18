/*
 * Holds inspector references for one game entry: a package name, download and open sprites, and a
 * UIGames object.
 */
using UnityEngine;
using GooglePlayCommon;
using UnityEngine.UI;
using SoundyToolset;

public class SetDownLoadState : MonoBehaviour {

	public string PackageName;
	public GameObject DownLoadSprite;
	public GameObject OpenSprite;

	public UIGames GamesSet;
}
