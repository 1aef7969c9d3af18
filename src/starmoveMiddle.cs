/*
 * Animates the second earned star in the same way as the left one. On start it looks up the tagged
 * BubbleManager, starts its DOTweenPath and plays the get-star sound. Its scale rises to 1 and
 * falls to 0.28, one second each, and only then is the middle star image set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class starmoveMiddle : MonoBehaviour {
	private bool isMoved;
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
		itweenMoveToMiddle ();
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.mainscenegetstar);
	}
	
	private void itweenMoveToMiddle()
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
	private void complete()
	{
		// Index 2 marks the middle star; the left and right movers pass 1 and 3.
		BubleManager.setStarImage (2,true);
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.moveToPoint);
		Destroy (parent.gameObject);
	}
}
