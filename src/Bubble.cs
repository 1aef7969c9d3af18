using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// One bubble of the shooter: its kind, its cell on the board and the flags the shot and the
/// special pieces use. Basic colours shot from the launcher come from the "poolBall" pool and go
/// back to it; every other bubble is destroyed when it leaves the board.
/// </summary>
public class Bubble : MonoBehaviour
{
    /// <summary>
    /// Each kind's value is the number in its name: covers, clouds and moving bubbles are worked
    /// out by adding to or subtracting from a basic colour (21-28, +60, +80).
    /// </summary>
    public enum Type
    {
        None = 0,
        Color1 = 1, Color2 = 2, Color3 = 3, Color4 = 4, Color5 = 5, Color6 = 6, Color7 = 7, Color8 = 8,
        Color11 = 11, Color12 = 12, Color13 = 13, Color14 = 14, Color15 = 15, Color21 = 21, Color22 = 22, Color23 = 23,
        Color24 = 24, Color25 = 25, Color26 = 26, Color27 = 27, Color28 = 28, Color30 = 30, Color31 = 31, Color32 = 32,
        Color33 = 33, Color34 = 34, Color35 = 35, Color36 = 36, Color37 = 37, Color38 = 38, Color39 = 39, Color40 = 40,
        Color41 = 41, Color42 = 42, Color43 = 43, Color44 = 44, Color45 = 45, Color46 = 46, Color47 = 47, Color48 = 48,
        Color49 = 49, Color50 = 50, Color51 = 51, Color52 = 52, Color53 = 53, Color54 = 54, Color55 = 55, Color56 = 56,
        Color57 = 57, Color58 = 58, Color59 = 59, Color60 = 60, Color61 = 61, Color62 = 62, Color63 = 63, Color64 = 64,
        Color65 = 65, Color66 = 66, Color67 = 67, Color68 = 68, Color69 = 69, Color70 = 70, Color71 = 71, Color72 = 72,
        Color73 = 73, Color74 = 74, Color75 = 75, Color76 = 76, Color77 = 77, Color78 = 78, Color81 = 81, Color82 = 82,
        Color83 = 83, Color84 = 84, Color85 = 85, Color86 = 86, Color87 = 87, Color88 = 88, Color91 = 91, Color92 = 92,
        Color93 = 93, Color94 = 94, Color95 = 95, Color96 = 96, Color97 = 97, Color98 = 98, Color99 = 99, Color201 = 201,
        Color202 = 202, Color203 = 203, Color204 = 204, Color205 = 205, Color206 = 206, Color207 = 207, Color208 = 208,
    }

    public Type type;
    public int row;
    public int col;
    [HideInInspector]
    public bool isRanged;
    [HideInInspector]
    public bool isShooter;
    [HideInInspector]
    public bool isCollision;
    [HideInInspector]
    public bool isEnergyCollision;
    [HideInInspector]
    public SpriteRenderer render;
    [HideInInspector]
    public GameObject moveColudCh;
    // Hits a snow bubble still takes before it breaks (two, as the freezing pieces set it).
    public int current_level = 2;

    void Awake()
    {
        if (render == null)
        {
            render = GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Level files hold each kind by its number, so "3" is Color3 and "201" is Color201.
    /// </summary>
    public static Type CharToType(string code)
    {
        return (Type)int.Parse(code);
    }

    public static Type GetRandomColorFromList(List<Type> types)
    {
        if (types == null || types.Count == 0)
        {
            return Type.None;
        }
        return types[Random.Range(0, types.Count)];
    }

    public void SetGrid(int row, int col)
    {
        this.row = row;
        this.col = col;
    }

    /// <summary>
    /// Pops the bubble after delay seconds with the given sound.
    /// </summary>
    public void BeginRemove(float delay, AudioClip clip)
    {
        StartCoroutine(RemoveAfter(delay, clip));
    }

    IEnumerator RemoveAfter(float delay, AudioClip clip)
    {
        yield return new WaitForSeconds(delay);
        Singleton<AudioManager>.Instance.PlaySound(clip);
        RemoveForDespawn(true);
    }

    /// <summary>
    /// Takes the bubble off the screen: a pooled bubble goes back to "poolBall" with its flags
    /// cleared, any other is destroyed. With effect, the pop effect plays where it was.
    /// </summary>
    public void RemoveForDespawn(bool effect = false)
    {
        if (effect)
        {
            GameObject controller = GameObject.Find("Controller");
            if (controller != null)
            {
                controller.GetComponent<BubbleManager>().createEffect(G.effect_boom2, transform.position);
            }
        }
        StopAllCoroutines();
        transform.DOKill();
        if (gameObject.tag == "poolBall")
        {
            isRanged = false;
            isShooter = false;
            isCollision = false;
            isEnergyCollision = false;
            moveColudCh = null;
            current_level = 2;
            FallEffect falling = GetComponent<FallEffect>();
            if (falling != null)
            {
                Destroy(falling);
            }
            PoolManager.Pools["poolBall"].Despawn(transform);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// One bubble of the win volley: after delay it flies up off the screen and is removed.
    /// </summary>
    public IEnumerator ShooterBall(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.DOMoveY(700f, 0.6f).SetEase(Ease.Linear).OnComplete(() => RemoveForDespawn(true));
    }
}
