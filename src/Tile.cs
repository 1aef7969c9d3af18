using UnityEngine;
public class Tile : MonoBehaviour
{
    public int value;
    public int power;
    public void setValue(int _value)
    {
        value = _value;
        // This is log base 2 of the value. Example: 8 gives 3. A value of 0 is never passed in by
        // the game.
        power = (int)(Mathf.Log10(_value) / Mathf.Log10(2)); //power of 2, 2048 = 11, 4096 = 12
        // A material named after each tile value must exist under Resources/Materials.
        gameObject.GetComponent<Renderer>().material = Resources.Load("Materials/" + value, typeof(Material)) as Material; //load its material by its value
    }
}
