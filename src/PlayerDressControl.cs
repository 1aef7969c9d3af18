/*
 * Dresses a player model from saved choices each time it is enabled. Hat and glasses prefabs go
 * under their attach points, and skin and eye materials go on the body, wing and eye renderers.
 * Each part keeps the name it last applied and is redone only when the saved name differs, so
 * re-enabling with unchanged choices loads nothing.
 */
using UnityEngine;

public class PlayerDressControl: MonoBehaviour 
{
    public Transform HatPoint;
    public Transform GlassesPoint;
	public SkinnedMeshRenderer BodyRender;
	public SkinnedMeshRenderer EyeRender;
	public SkinnedMeshRenderer[] WingsRender;
	public MeshRenderer[] EyeMeshRender;
	/// <summary>
	/// Suffix appended to the saved hat name when loading; a saved name Cap with suffix _Small
	/// loads Cap_Small. Only the base name is cached, so changing the suffix alone does not reload
	/// the hat.
	/// </summary>
	public string AddHat = string.Empty;
	public string AddGlasses = string.Empty;

	private string HatName = string.Empty;
	private string GlassesName = string.Empty;
	private string EyeName = string.Empty;
	private string SkinName = string.Empty;
	private string WingsSkinName = string.Empty;
    void OnEnable()
    {
		string HatTempName = PlayerPrefs.GetString ("PlayerHat", string.Empty);
		string GlassesTempName = PlayerPrefs.GetString ("PlayerGlasses", string.Empty);
		string EyeTempName = PlayerPrefs.GetString ("PlayerEye", string.Empty);
		string SkinTempName = PlayerPrefs.GetString ("PlayerSkin", string.Empty);
		InitHat (HatTempName);
		InitGlasses (GlassesTempName);
		InitBody (SkinTempName);
		InitEye (EyeTempName);
		InitWings (SkinTempName);
	}
	void InitHat(string HatNameTemp)
	{
		// The cached name prevents re-instantiating the same hat; an empty saved name clears the
		// hat and the cache, so restoring the same hat later instantiates it again.
		if(HatNameTemp.CompareTo(HatName) != 0)
		{
			NGUITools.DestroyChildren(HatPoint);
			HatName = HatNameTemp;
			if (string.IsNullOrEmpty (HatNameTemp)) {
				return;
			}
			GameObject HatObj = Instantiate (Resources.Load (HatNameTemp + AddHat, typeof(GameObject))) as GameObject;
			HatObj.SetActive (true);
			// Setting parent keeps the world pose, so local position, scale and rotation are reset
			// to sit the hat exactly on its attach point.
			HatObj.transform.parent = HatPoint;
			HatObj.transform.localPosition = Vector3.zero;
			HatObj.transform.localScale = Vector3.one;
			HatObj.transform.localRotation = Quaternion.Euler (Vector3.zero);		
		}
	}
	void InitGlasses(string GlassNameTemp)
	{
		if(GlassNameTemp.CompareTo(GlassesName) != 0)
		{
			// As with the hat, an empty glasses name removes the current glasses and resets the
			// cache.
			NGUITools.DestroyChildren(GlassesPoint);
			GlassesName = GlassNameTemp;
			if (string.IsNullOrEmpty (GlassNameTemp)) {
				return;
			}
			GameObject GlassesObj = Instantiate (Resources.Load (GlassNameTemp + AddGlasses, typeof(GameObject))) as GameObject;
			GlassesObj.SetActive (true);
			GlassesObj.transform.parent = GlassesPoint;
			GlassesObj.transform.localPosition = Vector3.zero;
			GlassesObj.transform.localScale = Vector3.one;
			GlassesObj.transform.localRotation = Quaternion.Euler (Vector3.zero);	
		}
	}
	void InitBody(string SkinNameTemp)
	{
		if (BodyRender == null) {
			return;
		}
		// InitBody and InitWings each keep their own cached skin name, so a skin change is
		// applied to both.
		if(SkinNameTemp.CompareTo(SkinName) != 0)
		{
			// An empty skin name returns before caching, so the body keeps its current material
			// instead of being cleared.
			if (string.IsNullOrEmpty (SkinNameTemp)) {
				return;
			}
			SkinName = SkinNameTemp;
			// Renderer.materials hands back a copy, so slot 0 is changed in the copy and the whole
			// array is assigned back.
			Material[] TempMats = BodyRender.materials;
			TempMats[0] = Resources.Load (SkinNameTemp, typeof(Material)) as Material;
			BodyRender.materials = TempMats;
		}
	}
	void InitWings(string SkinNameTemp)
	{
		if (WingsRender.Length == 0) {
			return;
		}
		if(SkinNameTemp.CompareTo(WingsSkinName) != 0)
		{
			if (string.IsNullOrEmpty (SkinNameTemp)) {
				return;
			}
			// Every wing renderer gets the same skin material as the body.
			for(int i = 0;i< WingsRender.Length; i++)
			{
				WingsSkinName = SkinNameTemp;
				Material TempMats = WingsRender[i].material;
				TempMats = Resources.Load (SkinNameTemp, typeof(Material)) as Material;
				WingsRender[i].material = TempMats;
			}
		}
	}
	void InitEye(string EyeTemp)
	{
		if(EyeTemp.CompareTo(EyeName) != 0)
		{
			if (string.IsNullOrEmpty (EyeTemp)) {
				return;
			}
			if (EyeRender != null) {
				EyeName = EyeTemp;
				Material[] TempMats = EyeRender.materials;
				// An eye renderer with two or more materials takes the eye material in slot 1; one
				// with a single material takes it in slot 0.
				if (TempMats.Length > 1) {
					TempMats [1] = Resources.Load (EyeTemp, typeof(Material)) as Material;
				} else {
					TempMats [0] = Resources.Load (EyeTemp, typeof(Material)) as Material;
				}
				EyeRender.materials = TempMats;
			}
			if (EyeMeshRender.Length > 0) {
				Material TempMats = EyeMeshRender [0].material;
				TempMats = Resources.Load (EyeTemp, typeof(Material)) as Material;
				// All eye mesh renderers share the one loaded material.
				for (int i = 0; i < EyeMeshRender.Length; i++) {
					EyeMeshRender [i].material = TempMats;
				}
			}
		}
	}

}
