/*
 * Holds a level's ID and star rating; an ID of -1 is filled in at start from the object's name.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class TableLevel : MonoBehaviour {

    public static TableLevel wantedLevel;
    public StarsNumber starsNumber;

    public int ID = 1;

    public enum StarsNumber {
        ZERO = 0,
        ONE = 1,
        TWO = 2,
        THREE = 3
    }

    void Start() {

        if (ID == -1) {

            // A name such as Level-7 splits into Level and 7, so ID becomes 7.
            string[] temp = gameObject.name.Split('-');

            if (temp != null) {
                ID = int.Parse(temp[1]);
            }
        }
    }
}
