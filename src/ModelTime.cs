/*
 * Deactivates its own GameObject when called as a tween completion callback.
 */
using UnityEngine;
using MadLevelManager;
using DG.Tweening;


public class ModelTime : MonoBehaviour
{
	public void TweenScalcomplete()
	{
		this.gameObject.SetActive (false);
	}

}
