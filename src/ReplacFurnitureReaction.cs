using UnityEngine;

/// <summary>
/// Puts the selected furniture or dress item in place under its parent: a prefab replaces the
/// parent's children, a material goes on the parent's renderers.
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

    public string GetFurntureTypeName()
    {
        return furniture_type_name;
    }

    public string GetFurntureSceneName()
    {
        return furniture_scene_name;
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
                NGUITools.DestroyChildren(parent.transform);
                NGUITools.AddChild(parent, objData.furniture_gameobj);
            }
            else if (materialData != null && materialData.furniture_material != null)
            {
                foreach (Renderer render in parent.GetComponentsInChildren<Renderer>(true))
                {
                    render.material = materialData.furniture_material;
                }
            }
        }
    }
}
