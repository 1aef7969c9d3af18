/*
 * Tweens a given object along one of two inspector-set paths in half a second, chosen by type.
 * Type 1 follows path and kills that object's tweens when it ends, type 2 follows path_back, and
 * any other type does nothing.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;

public class bullpath : MonoBehaviour {


	public Vector3[] path,
					path_back;

	private Vector3 setVec;

	private void OnDrawGizmos()
	{
		DOTween.drawGizmos = true;
	}

	public void move(GameObject obj,int type)
	{
		if (type == 1) {
			obj.transform.DOPath (path, 0.5f, PathType.CatmullRom, PathMode.Ignore, 5)
				.OnStepComplete (() => {
					complete (obj);
				});
		} else if (type == 2) {


			obj.transform.DOPath (path_back, 0.5f, PathType.CatmullRom, PathMode.Ignore, 5);
		} else if (type == 3) {

		}
		 
	}
		
	void complete(GameObject obj)
	{
		obj.transform.DOKill ();

	}
}
