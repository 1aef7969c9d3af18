/*
 * Plays the win-screen star reveal once each time the shared UI_win_isvisble flag is raised.
 * Update polls the flag, reads current_game_star, starts playEffect and lowers the flag so later
 * frames don't restart it. playEffect plays the star Animations and their sounds from left to
 * right, waiting dealy seconds between each.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///  获取星星数量
/// </summary>
public class winStarEffect : MonoBehaviour
{

    public GameObject winStarLeft;
    public GameObject winStarMiddle;
    public GameObject winStarRight;

    private int winStarNum;

	///延迟时间 和 播放音频
	public float dealy;
	public AudioClip one1, one2, one3;

	private Animation starLeft, starMiddle, starRight;
	
	void Start () {
		starLeft = winStarLeft.GetComponent<Animation> ();
		starMiddle = winStarMiddle.GetComponent<Animation> ();
		starRight = winStarRight.GetComponent<Animation> ();
	}

    void Update()
    {
		if (CommonDataBubble.UI_win_isvisble) {


			winStarNum = CommonDataBubble.current_game_star;

			// The coroutine runs up to its first yield right away, so the left star starts this
			// frame. With 3 stars and dealy 0.5, the middle star follows at 0.5 s and the right at
			// 1.0 s; counts outside 1 to 3 only log.
			StartCoroutine(playEffect());

			CommonDataBubble.UI_win_isvisble = false;
				}
    }
    
	///通过调用Animantion实现
	private IEnumerator playEffect()
    {

        switch (winStarNum)
        {
		
		case 1:
			starLeft.Play();
			Singleton<AudioManager>.Instance.PlaySound(one1);
			break;
		case 2:
			starLeft.Play();
			Singleton<AudioManager>.Instance.PlaySound(one1);
			yield return new WaitForSeconds (dealy);
			starMiddle.Play();
			Singleton<AudioManager>.Instance.PlaySound(one2);
			break;
		case 3:

			starLeft.Play();
			Singleton<AudioManager>.Instance.PlaySound(one1);
			yield return new WaitForSeconds (dealy);
			starMiddle.Play();
			Singleton<AudioManager>.Instance.PlaySound(one2);
			
			yield return new WaitForSeconds (dealy);
			starRight.Play();
			Singleton<AudioManager>.Instance.PlaySound(one3);
			break;
		default:
			Debug.Log("winstar Num is error");
			break;
        }

    }

}
