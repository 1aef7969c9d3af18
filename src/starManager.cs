/*
 * Each GiveStar call spawns at most one star prefab, for the highest score threshold not yet
 * rewarded. The right star needs the full max score, the middle star two thirds of it and the left
 * star one third. Flags keep each star to a single spawn until Reset. With max 300 and score 250,
 * one call spawns the middle star (200 met) and the next call spawns the left.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
/// <summary>
/// 星星管理者
/// </summary>
public class starManager : MonoBehaviour
{

    private bool leftobj;
    private bool middleobj;
    private bool rightobj;
	public GameObject starRightMove;
	public GameObject starMiddleMove;
	public GameObject starLeftMove;
    // Use this for initialization
	void Start () 
    {
        leftobj = false;
        middleobj = false;
        rightobj = false;

    }
    public void Reset()
    {
        leftobj = false;
        middleobj = false;
        rightobj = false;
    }
    //给星星的方法
	public void GiveStar()
	{
		float score = CommonDataBubble.current_Fraction;
		float max_score = CommonDataBubble.max_Fraction;
		if (!rightobj && score >= max_score)
		{
			rightobj = true;
			Instantiate(starRightMove, Vector3.zero, Quaternion.identity);
		}
		else if (!middleobj && score >= max_score * 2 / 3)
		{
			middleobj = true;
			Instantiate(starMiddleMove, Vector3.zero, Quaternion.identity);
		}
		else if (!leftobj && score >= max_score / 3)
		{
			leftobj = true;
			Instantiate(starLeftMove, Vector3.zero, Quaternion.identity);
		}
	}
}
