/*
 * Swaps the first material of the cat's skinned mesh between the awake and sleeping variants of
 * the saved skin each time the object is enabled. It then resets the cat's expression when the cat
 * is awake.
 */
using UnityEngine;

public class PlayerSleepCat : MonoBehaviour
{
    public SkinnedMeshRenderer meshRender;   
    public PlayerExpressCat CatExpress;

    void OnEnable()
    {
        SetState();
    }

    public void SetState()
    {
        // 獲取資源 Skin
        string _skinPath = PlayerPrefs.GetString("PlayerSkin", string.Empty);

        // Unity's object-to-bool check skips the material swap when no renderer is assigned, but
        // the expression step still runs.
        if (meshRender)
        {
            if (string.IsNullOrEmpty(_skinPath))
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    // The materials property returns an array copy, so the new slot 0 takes effect
                    // only after the array is assigned back.
                    Material[] _mtArr = meshRender.materials;
                    _mtArr[0] = Resources.Load("SkinSleep/Skin_1", typeof(Material)) as Material;
                    meshRender.materials = _mtArr;
                }
                else
                {
                    Material[] _mtArr = meshRender.materials;
                    _mtArr[0] = Resources.Load("Skin/Skin_1", typeof(Material)) as Material;
                    meshRender.materials = _mtArr;
                }
            }
            else
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    Material[] _mt = meshRender.materials;
                    string[] _split = _skinPath.Split('/');
                    // The saved path must contain a '/'. For example, "Skin/Skin_3" maps to
                    // "SkinSleep/Skin_3", while a path with no '/' throws at _split[1].
                    string _sp = "SkinSleep/" + _split[1];
                    _mt[0] = Resources.Load(_sp, typeof(Material)) as Material;
                    meshRender.materials = _mt;
                }
                else
                {
                    Material[] _mt = meshRender.materials;
                    _mt[0] = Resources.Load(_skinPath, typeof(Material)) as Material;
                    meshRender.materials = _mt;
                }
            }
        }



        if (CatExpress != null && !PlayerPrefsKey.PlayerIsSleep)
            CatExpress.InitExpress();
    }
}
