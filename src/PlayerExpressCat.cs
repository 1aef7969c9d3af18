/*
 * Shows the cat's face by swapping the renderer's main texture for one in a folder chosen from the
 * saved skin. Player state changes pick Sad or Common. Timed expressions show a face, then fall
 * back to that mood after a delay through Invoke, which OnDisable cancels.
 */
using UnityEngine;

public class PlayerExpressCat : MonoBehaviour {
	public SkinnedMeshRenderer SkinRender;
	public PlayerAniController PlayerControl;
	public bool AutoInit;
	void OnEnable()
	{
		if (PlayerControl != null) {
		}
		PlayerPrefsKey.PlayerStateChange += OnStateValueChnage;
		ChangeShapes ("Common");
		if (AutoInit) {
			InitExpress ();
		}
	}
	void OnDisable()
	{
		if (PlayerControl != null) {
		}
		PlayerPrefsKey.PlayerStateChange -= OnStateValueChnage;
		CancelInvoke ();
	}

	public void InitExpress()
	{
		OnStateValueChnage (0);
	}

	void OnStateValueChnage(int type)
	{
		ChangeExpress ();
	}

	void ChangeExpress()
	{
		if (IsSad) {
			ChangeShapes ("Sad");
		} else {
			ChangeShapes ("Common");
		}
	}

	public void AngryExpress(float time)
	{
		ChangeShapes ("Angry");
		InvokeSet (time);
	}
	public void DeviousExpress(float time)
	{
		ChangeShapes ("Angry_1");
		InvokeSet (time);
	}
	public void DeviousExpress2(float time)
	{
		ChangeShapes ("Angry_3");
		InvokeSet (time);
	}
	public void HappyExpress(float time)
	{
		ChangeShapes ("CloseEyes_1");
		InvokeSet (time);
	}
	public void ShriekExpress(float time)
	{
		ChangeShapes ("Scared");
		InvokeSet (time);
	}

	void InvokeSet(float time)
	{
		// Cancelling first keeps only the latest timer, so an older timer cannot cut a new
		// expression short.
		if (IsInvoking ("ChangeExpress")) {
			CancelInvoke ("ChangeExpress");
		}
		Invoke ("ChangeExpress", time);
	}

	void ChangeShapes(string ShapeName)
	{
		if (string.IsNullOrEmpty (GetFacePath ())) {
			return;
		}
		string path = GetFacePath () + "/" + ShapeName;
		SkinRender.material.mainTexture = Resources.Load (path, typeof(Texture)) as Texture;
	}

	public string GetFacePath()
	{
		// A saved skin such as Materials/Skin_3 gives Textures/Skin_3, taken from its second
		// slash-separated part. With no saved skin the default folder is used, unless the player
		// sleeps; then the path is empty and ChangeShapes does nothing.
		string SkinTemp = PlayerPrefs.GetString ("PlayerSkin", string.Empty);
		string path = string.Empty;
		if (string.IsNullOrEmpty (SkinTemp)) {
			if (PlayerPrefsKey.PlayerIsSleep) {
				path = string.Empty;
			} else {
				path = "Textures/Skin_1";
			}
		} else {
			string[] SkinNameTemp = SkinTemp.Split ('/');
			path = "Textures/" + SkinNameTemp [1];
		}
		return path;
	}

	bool IsSad
	{
		get{
			float hunger = PlayerPrefsKey.GetStateHungerData ();
			float sleep = PlayerPrefsKey.GetStateSleepData ();
			float happy = PlayerPrefsKey.GetStateHappyData ();
			if (hunger <= 30 || sleep <= 30 || happy <= 30) {
				return true;
			}
			return false;
		}
	}
}
