using UnityEngine;

/// <summary>
/// Puts the selected furniture or dress item in place under its parent: a prefab replaces the
/// parent's children, a material goes on the parent's renderers. A dress item (SaveKey set) is
/// also saved under its key, which the pets of the other rooms dress from (PlayerDressControl).
/// </summary>
public class ReplacFurnitureReaction : PlayerReaction
{
    public FurnitureData[] furnituredatas = new FurnitureData[0];
    public GameObject[] replacefurnitureparent = new GameObject[1];
    //家具种类图标和房间
    public string furniture_type_name;
    public string furniture_scene_name;
    //按宠物加在帽子和眼镜名字后面
    public string AddHat = string.Empty;
    public string AddGlasses = string.Empty;
    //装扮保存的键: PlayerHat, PlayerGlasses, PlayerSkin, PlayerEye (家具为空)
    public string SaveKey = string.Empty;

    public string GetFurntureTypeName()
    {
        return furniture_type_name;
    }

    public string GetFurntureSceneName()
    {
        return furniture_scene_name;
    }

    /// <summary>
    /// The saved dress item is the selected one.
    /// </summary>
    protected override void SpecificInit()
    {
        base.SpecificInit();
        if (string.IsNullOrEmpty(SaveKey))
        {
            return;
        }
        string _saved = PlayerPrefs.GetString(SaveKey, string.Empty);
        for (int i = 0; i < furnituredatas.Length; i++)
        {
            furnituredatas[i].furniture_is_slelect = furnituredatas[i].furniture_name == _saved;
        }
    }

    protected override void ImmediateReaction()
    {
        GameObject parent = replacefurnitureparent[0];
        for (int i = 0; i < furnituredatas.Length; i++)
        {
            if (!furnituredatas[i].furniture_is_slelect || parent == null)
            {
                continue;
            }
            FurnitureGameObjectData objData = furnituredatas[i] as FurnitureGameObjectData;
            FurnitureMetialData materialData = furnituredatas[i] as FurnitureMetialData;
            if (objData != null && objData.furniture_gameobj != null)
            {
                // A hat or glasses comes in the pet's size (its name and suffix in Resources).
                GameObject _prefab = Resources.Load(furnituredatas[i].furniture_name + AddHat + AddGlasses, typeof(GameObject)) as GameObject;
                NGUITools.DestroyChildren(parent.transform);
                NGUITools.AddChild(parent, _prefab != null ? _prefab : objData.furniture_gameobj);
            }
            else if (materialData != null && materialData.furniture_material != null)
            {
                foreach (Renderer render in parent.GetComponentsInChildren<Renderer>(true))
                {
                    // An eye sits in slot 1 of two or more materials, as PlayerDressControl.InitEye puts it; the rest in slot 0.
                    Material[] mats = render.materials;
                    mats[SaveKey == "PlayerEye" && mats.Length > 1 ? 1 : 0] = materialData.furniture_material;
                    render.materials = mats;
                }
            }
            // The name is the item's Resources path (without the pet's hat/glasses suffix).
            if (!string.IsNullOrEmpty(SaveKey))
            {
                PlayerPrefs.SetString(SaveKey, furnituredatas[i].furniture_name);
            }
        }
    }
}
