/*
 * A breakable brick. When a body stops touching it, it adds to the shared score, turns off its
 * collider and plays its animation. It then either drifts away at a speed based on the hit or
 * simply hides. Points grow with the static combo fields on GameBreakManager. GameBreakManager
 * polls BlockIsDestroyed, which becomes true once the block is out of camera view.
 */
using UnityEngine;
using System.Collections;
 
[RequireComponent(typeof(Animation))]
public class Block : MonoBehaviour {

    public bool FallDown = false;

    [HideInInspector]
    public bool BlockIsDestroyed = false;

    private Vector3 velocity = Vector3.zero;

	void Update () {
	    if(FallDown && velocity != Vector3.zero) {
            transform.position += velocity*Time.deltaTime;
        }
	}

    void OnBecameInvisible() {
        BlockIsDestroyed = true;
    }

    IEnumerator OnCollisionExit(Collision c) {
        // After the combo is reset, successive hits score 5, 5, 10, 15 and so on, because
        // touch_count climbs from 0 while is_touched is false only for the first hit.
        if (GameBreakManager.is_touched)
            GameBreakManager.instance.SetScore(5 * GameBreakManager.touch_count);
        else
            GameBreakManager.instance.SetScore(5);

        GameBreakManager.touch_count++;
        GameBreakManager.is_touched = true;

        GetComponent<Collider>().enabled = false;
        GetComponent<Animation>().Play();
        yield return new WaitForSeconds(GetComponent<Animation>()["Woggle"].length);

        if(FallDown) {
            velocity = c.relativeVelocity * Random.Range(1.0f, 2.0f) + new Vector3(0, 0, -30);
        }
        else {
            GetComponent<Renderer>().enabled = false;
        }
    }
}
