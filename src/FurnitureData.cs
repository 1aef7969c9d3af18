using System;

/// <summary>
/// One unlockable furniture or dress item of a ReplacFurnitureReaction.
/// </summary>
[Serializable]
public class FurnitureData
{
    public string furniture_name;
    public bool furniture_is_slelect;
    public int furniture_price;
    public int furniture_unlocklevel;

    public virtual void SpecificInit()
    {
    }
}
