using System;

/// <summary>
/// One unlockable furniture or dress item of a ReplacFurnitureReaction.
/// </summary>
[Serializable]
public class FurnitureData
{
	public string furniture_name;
	public int furniture_unlocklevel;

	public virtual void SpecificInit()
	{
	}
}
