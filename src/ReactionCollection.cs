using UnityEngine;

/// <summary>
/// A collection of reactions for the furniture and dress items (hats, glasses, skins, eyes);
/// its first reaction is a ReplacFurnitureReaction, whose items the item buttons choose.
/// </summary>
public class ReactionCollection : PLayerReactionCollection
{
    /// <summary>
    /// An item button: an item unlocked at the pet's level is bought once with coins, then
    /// chosen (the only selected one) and put in place.
    /// </summary>
    public void SelectItem(int index)
    {
        ReplacFurnitureReaction _replace = reactions[0] as ReplacFurnitureReaction;
        FurnitureData _data = _replace.furnituredatas[index];
        if (PlayerPrefsKey.GetGameCurrentLevelData() < _data.furniture_unlocklevel)
        {
            return;
        }
        string _buykey = "FurnitureBuy" + _data.furniture_name;
        if (_data.furniture_price > 0 && PlayerPrefs.GetInt(_buykey, 0) == 0)
        {
            if (PlayerPrefsKey.GetGameCoins() < _data.furniture_price)
            {
                return;
            }
            PlayerPrefsKey.AddGameCoins(-_data.furniture_price);
            PlayerPrefs.SetInt(_buykey, 1);
            if (UIHUD.instance)
            {
                UIHUD.instance.ChangeCurrentCoin();
            }
        }
        for (int i = 0; i < _replace.furnituredatas.Length; i++)
        {
            _replace.furnituredatas[i].furniture_is_slelect = i == index;
        }
        React();
    }
}
