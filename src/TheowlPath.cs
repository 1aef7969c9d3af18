/*
 * Flies the object through four inspector-set paths in turn and then starts over. itweenMove picks
 * a path and duration from flyModel and starts a Catmull-Rom tween whose completion calls
 * complete. complete advances flyModel, calls itweenMove again and plays the animator state. Leg 3
 * mirrors the object by negating x scale; reaching 5 restores the scale and wraps back to leg 1.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;


public class TheowlPath : MonoBehaviour
{
	public Vector3[] path_one,
					path_two,
					path_three,
					path_four;
	private Vector3[] pathSet;
	private Animator ani;
	private int flyModel;
	private float moveTime;
	private Vector3 setScale;
	private void Start()
	{
		flyModel = 1;
		itweenMove ();
		// Set in the same Start call that starts the first tween, so ani exists before any leg can
		// finish and reach complete.
		ani = gameObject.transform.Find ("shenti").GetComponent<Animator> ();
	}
	private void OnDrawGizmos ()
	{

	}
	public void itweenMove()
	{
		switch (flyModel) {
		case 1:
			pathSet = path_one;
			moveTime = 5;
			break;
		case 2:
			pathSet = path_two;
			moveTime = 2;
			break;
		case 3:
			setScale.Set (-35f, 35f, 0f);
			gameObject.transform.localScale = setScale;
			pathSet = path_three;
			moveTime = 6;
			break;
		case 4:
			pathSet = path_four;
			moveTime = 2.5f;
			break;
		}

		// Case 5: restore the unmirrored scale and set flyModel to 0, so complete bumps it to 1
		// and path_one starts again.
		if (flyModel >= 5) {
			setScale.Set (35f, 35f, 0f);
			gameObject.transform.localScale = setScale;
			flyModel = 0;
			complete ();
		} else {
			gameObject.transform
				.DOPath (pathSet, moveTime, PathType.CatmullRom, PathMode.Ignore, 8)
				.OnStepComplete (() => {
					complete ();
				});

		}

	}
	void complete()
	{
		flyModel++;
		itweenMove ();

		ani.Play ("maotouying_zhayan_Animation");
	}
}
