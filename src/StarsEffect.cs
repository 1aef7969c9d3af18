/*
 * Spawns the stars prefab at this object's x and y but at a set depth, then parents the new effect
 * under this object.
 */
using UnityEngine;


[DisallowMultipleComponent]
public class StarsEffect : MonoBehaviour {

    Vector3 tempPosition;

    public GameObject starsEffectPrefab;

    [Range(-50, 50)]
    public float starEffectZPosition = -5;

    public void CreateStarsEffect() {

        tempPosition = transform.position;
        tempPosition.z = starEffectZPosition;

        GameObject tempStars = Instantiate(starsEffectPrefab, tempPosition, Quaternion.identity);
        // Setting parent after spawning keeps the world position, so the effect moves with this
        // object from then on.
        tempStars.transform.parent = transform;
    }
}
