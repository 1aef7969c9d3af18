/*
 * A power-up that, when picked up, spawns a BallPrefab copy at the pickup's position and launches
 * it at once.
 */
using UnityEngine;
 
public class ExtraBall : PowerUpBase {
    public GameObject BallPrefab;
   
    protected override void OnPickup() {
        base.OnPickup();
        GameObject ball = Instantiate(BallPrefab, transform.position, Quaternion.identity);
        ball.GetComponent<Ball>().Launch();
    }
}
