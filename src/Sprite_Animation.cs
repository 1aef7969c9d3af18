using System.Collections;
using UnityEngine;

/// <summary>
/// The launcher character's animations. The level's opening animation loads the first bubble into
/// the launcher; a shot animation (left, middle or right, by the aiming angle) releases the bubble
/// when it ends, and the launcher is ready for the next touch. The other animations (the combo
/// reward, win and loss) only change how the launcher looks.
/// </summary>
public class Sprite_Animation : MonoBehaviour
{
    // How long the shot animation runs before the bubble leaves.
    public float shootTime = 0.1f;
    // How long the opening animation runs before the first bubble is loaded.
    public float beginTime = 0.5f;

    BubbleManager manager;

    void Awake()
    {
        manager = GameObject.Find("Controller").GetComponent<BubbleManager>();
    }

    public void Shoot_begin()
    {
        StopAllCoroutines();
        StartCoroutine(Begin());
    }

    IEnumerator Begin()
    {
        yield return new WaitForSeconds(beginTime);
        manager.LoadShooterBubble();
    }

    public void Shoot_Five()
    {
    }

    public void Shoot_right()
    {
        StartCoroutine(Shoot());
    }

    public void Shoot_middle()
    {
        StartCoroutine(Shoot());
    }

    public void Shoot_left()
    {
        StartCoroutine(Shoot());
    }

    public void Shoot_win()
    {
    }

    public void Shoot_faild()
    {
    }

    IEnumerator Shoot()
    {
        yield return new WaitForSeconds(shootTime);
        manager.ball_is_fire = false;
        manager.StartFire();
    }
}
