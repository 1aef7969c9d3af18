/*
 * On every collision it adds one coin through the manager and spawns effect_obj at this object's
 * position.
 */
using UnityEngine;
 
[RequireComponent(typeof(BoxCollider))]
public class DropPowerUpOnHit : MonoBehaviour {

    public GameObject effect_obj;

	void OnCollisionEnter (Collision c) {
        GameBreakManager.instance.SetCoin(1);

        Instantiate(effect_obj, this.transform.position, Quaternion.identity);
	}
}
