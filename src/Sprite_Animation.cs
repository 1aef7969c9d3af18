using System.Collections;
using UnityEngine;

/// <summary>
/// The launcher character's animations. A shot animation (left, middle or right, by the aiming
/// angle) releases the bubble when it ends, and the launcher is ready for the next touch.
/// </summary>
public class Sprite_Animation : MonoBehaviour
{
    // How long the shot animation runs before the bubble leaves.
    public float shootTime = 0.1f;
    [HideInInspector]
    public string current = "begin";

    BubbleManager manager;

    void Awake()
    {
        manager = GameObject.Find("Controller").GetComponent<BubbleManager>();
    }

    public void Shoot_begin()
    {
        current = "begin";
    }

    public void Shoot_Five()
    {
        current = "five";
    }

    public void Shoot_right()
    {
        StartCoroutine(Shoot("right"));
    }

    public void Shoot_middle()
    {
        StartCoroutine(Shoot("middle"));
    }

    public void Shoot_left()
    {
        StartCoroutine(Shoot("left"));
    }

    public void Shoot_win()
    {
        current = "win";
    }

    public void Shoot_faild()
    {
        current = "faild";
    }

    IEnumerator Shoot(string side)
    {
        current = side;
        yield return new WaitForSeconds(shootTime);
        manager.ball_is_fire = false;
        manager.StartFire();
    }
}
