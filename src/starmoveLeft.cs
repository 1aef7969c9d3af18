/*
 * Animates the first earned star. On start it finds the BubbleManager by tag, plays the attached
 * DOTweenPath and the get-star sound. Alongside the path, it grows to scale 1 over a second, then
 * shrinks to 0.28 over another. When that ends it marks star 1 on the manager, plays the arrival
 * sound and destroys parent.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class starmoveLeft : MonoBehaviour {
	private BubbleManager BubleManager;
	private Vector3 setVector;

	public DOTweenPath myTween;
	public GameObject parent;
	void Start () {
		GameObject obj = GameObject.FindGameObjectWithTag ("BallController");
		if (obj != null) {
			BubleManager = obj.GetComponent<BubbleManager> ();
		}
		itweenMoveToLeft ();
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.mainscenegetstar);
	}

	private void itweenMoveToLeft()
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
		BubleManager.setStarImage (1,true);
		Singleton<AudioManager>.Instance.PlaySound(BubleManager.moveToPoint);
		Destroy (parent.gameObject);
        
	}
}
