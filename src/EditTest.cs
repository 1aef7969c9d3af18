/*
 * Copies furniture entries from the first reaction of Collect1 into the first reaction of Collect2
 * on each Update while CanSet is on, and IsObj picks whether the game object or the material field
 * is copied as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditTest : MonoBehaviour {
    public ReactionCollection Collect1;
    public ReactionCollection Collect2;
    public bool CanSet;
    /// <summary>
    /// True by default, so the game object field is copied unless this is cleared.
    /// </summary>
    public bool IsObj = true;

    void Update () {
        if (!CanSet)
        {
            return;
        }

        if (Collect1 != null && Collect2 != null)
        {
            Debug.Log("Set Reaction ====");

            var r1 = Collect1.reactions[0] as ReplacFurnitureReaction;
            var r2 = Collect2.reactions[0] as ReplacFurnitureReaction;
            for (int i = 0; i < r1.furnituredatas.Length; i++)
            {
                // Stops the whole copy once Collect2 runs out; with 5 source and 3 target entries,
                // indices 0 to 2 are copied.
                if (i >= r2.furnituredatas.Length)
                {
                    return;
                }
                var data1 = r1.furnituredatas[i];
                var data2 = r2.furnituredatas[i];
                data2.furniture_name = data1.furniture_name;
                data2.furniture_is_slelect = data1.furniture_is_slelect;
                data2.furniture_price = data1.furniture_price;
                data2.furniture_unlocklevel = data1.furniture_unlocklevel;
                // Shared fields are copied first, then one subclass field.
                if (!IsObj)
                {
                    var meta1 = data1 as FurnitureMetialData;
                    var meta2 = data2 as FurnitureMetialData;
                    meta2.furniture_material = meta1.furniture_material;
                }
                else
                {
                    var obj1 = data1 as FurnitureGameObjectData;
                    var obj2 = data2 as FurnitureGameObjectData;
                    obj2.furniture_gameobj = obj1.furniture_gameobj;
                }
            }
        }
    }
    
}
