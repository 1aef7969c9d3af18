/*
 * Cycles one renderer through a list of dress materials, starting from the saved index. Left and
 * right wrap around the ends, and ChangeDressSure saves the index shown.
 */
using UnityEngine;

public class PlayerDressUp : MonoBehaviour {
    public SkinnedMeshRenderer _meshrender;
    public Material[] _replace_dress_material;
    public string[] _replace_dress_name;
    private int _tag;
	
	void Start () {

        _tag = PlayerPrefsKey.GetPlayerCurrentDress();
        if (!_meshrender)
        {
            return;
        }
        // Clamps the saved index into range: 7 with four materials becomes 3, and a negative index
        // becomes 0.
        if (_tag >= _replace_dress_material.Length)
        {
            _tag = _replace_dress_material.Length - 1;
        }
        if (_tag <= 0)
        {
            _tag = 0;
        }
        _meshrender.material = _replace_dress_material[_tag];
	}

    /// <summary>
    /// 向左换衣服
    /// </summary>
    public void ChangeDressLeft()
    {
        // Stepping left from 0 gives -1, which wraps to the last material.
        _tag--;
        if (_tag >= _replace_dress_material.Length)
        {
            _tag = 0;
        }
        if (_tag < 0)
        {
            _tag = _replace_dress_material.Length - 1;
        }
        _meshrender.material = _replace_dress_material[_tag];
    }

    /// <summary>
    /// 向右换衣服
    /// </summary>

    public void ChangeDressRight()
    {
        // With four materials, stepping right from 3 gives 4, which wraps to 0.
        _tag++;
        if (_tag >= _replace_dress_material.Length)
        {
            _tag = 0;
        }
        if (_tag < 0)
        {
            _tag = _replace_dress_material.Length - 1;
        }
        _meshrender.material = _replace_dress_material[_tag];
    }
    /// <summary>
    /// 确认换的衣服
    /// </summary>

    public void ChangeDressSure()
    {
        PlayerPrefsKey.SetPlayerCurrentDress(_tag);
    }

    public bool GetIsCurrentDress()
    {
        if (_tag == PlayerPrefsKey.GetPlayerCurrentDress())
        {
            return true;
        }
        return false;
    }

    public string GetDressName()
    {
        // The name array runs parallel to the materials and must be at least as long.
        return _replace_dress_name[_tag];
    }
}
