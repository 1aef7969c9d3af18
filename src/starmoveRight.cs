/*
 * Animates the third earned star. On start it finds the BubbleManager by tag, plays its
 * DOTweenPath and the get-star sound, and grows then shrinks the object, one second each way.
 * Finishing marks star 3 and destroys parent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class starmoveRight : MonoBehaviour {
	
	private BubbleManager BubleManager;
	private Vector3 setVector;

	public DOTweenPath myTween;
	public GameObject parent;
	// Use this for initialization
	void Start () {
		
		GameObject obj = GameObject.FindGameObjectWithTag ("BallController");
		if (obj != null) {
			BubleManager = obj.GetComponent<BubbleManager> ();
		}
		itweenMoveToRight ();
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.mainscenegetstar);
	}
	
	private void itweenMoveToRight()
	{
		myTween.DOPlay ();

        setVector.Set(1f, 1f, 1f);

		gameObject.transform.DOScale (setVector, 1f)
			.SetEase (Ease.InOutSine)
				.OnComplete (scaleComplete);
	}
	
	private void scaleComplete()
	{
        setVector.Set(0.28f, 0.28f, 0.28f);
		
		gameObject.transform.DOScale (setVector, 1f)
			.SetEase (Ease.InOutSine)
				.OnComplete (complete);
	}
	/// <summary>
	/// The scale chain, not the path, decides when this runs: about two seconds after Start,
	/// whatever the path length.
	/// </summary>
	private void complete()
	{
		BubleManager.setStarImage (3,true);
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.moveToPoint);
		Destroy (parent.gameObject);
	}
}
