using UnityEngine;

/// <summary>
/// Swaps the furniture or dress items under replacefurnitureparent. It holds the items with their
/// unlock levels, and the atlas sprite names of its category and room that the upgrade panel shows.
/// AddHat and AddGlasses are the prefab-name suffixes for the current pet's size or breed.
/// </summary>
public class ReplacFurnitureReaction : Reaction
{
	public FurnitureData[] furnituredatas = new FurnitureData[0];
	public GameObject[] replacefurnitureparent = new GameObject[1];
	public string AddHat = string.Empty;
	public string AddGlasses = string.Empty;

	public string furnituretypename;
	public string furniturescenename;

	public string GetFurntureTypeName()
	{
		return furnituretypename;
	}

	public string GetFurntureSceneName()
	{
		return furniturescenename;
	}
}
