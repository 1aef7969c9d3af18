/*
 * A power-up that changes the scene's Paddle scale by SizeIncrease when picked up, then lifts each
 * axis back up to at least MinimalPaddleSize.
 */
using UnityEngine;
 
public class ChangeSize : PowerUpBase {
    public Vector3 SizeIncrease = Vector3.zero;
    public Vector3 MinimalPaddleSize = new Vector3(0.4f, 1, 0.4f);
    
    protected override void OnPickup() {
        base.OnPickup();
        Paddle paddle = FindObjectOfType(typeof(Paddle)) as Paddle;
        // For example, an x of 0.5 plus a SizeIncrease of -0.3 gives 0.2, which the checks below
        // raise to 0.4.
        paddle.transform.localScale += SizeIncrease;
        Vector3 scale = paddle.transform.localScale;

        if(scale.x < MinimalPaddleSize.x)
            scale.x  = MinimalPaddleSize.x;

        if(scale.y < MinimalPaddleSize.y)
            scale.y = MinimalPaddleSize.y;

        if (scale.z < MinimalPaddleSize.z)
            scale.z = MinimalPaddleSize.z;

        paddle.transform.localScale = scale;
    }
}
