/*
 * Moves a tile with iTween. setPosition stores a source and target, animatePositionChange tweens
 * to the target and clears the finished flag until iTween's onComplete calls animationFinished,
 * and isFinished lets callers poll that flag. entryAnimation scales the tile up on its own.
 */
using UnityEngine;

public class TileAnimator : MonoBehaviour
{
	private Transform _transform;
	private Vector3 growTile;
	private float scaleSpeed;

	private Vector3 oldPosition;
	private Vector3 newPosition;
	private bool isAnimationFinished;
	// Use this for initialization
	void Awake ()
	{
		oldPosition = transform.position;
		newPosition = transform.position;
		isAnimationFinished = true;
	}

	public void setPosition(Vector3 sourcePosition, Vector3 targetPosition){
		this.oldPosition = sourcePosition;
		this.newPosition = targetPosition;
	}
	
	public void animatePositionChange ()
	{
		// Equal positions start no tween and leave the flag as it was. Syncing oldPosition
		// afterwards makes a repeat call without setPosition do nothing.
		if(oldPosition != newPosition){
			isAnimationFinished = false;
			iTween.MoveTo(this.gameObject, iTween.Hash("position", newPosition, "time", 0.05f, "easeType", iTween.EaseType.easeOutSine,
	                         "onComplete", "animationFinished", "onCompleteTarget", this.gameObject));
		}
		oldPosition = newPosition;
	}

	/// <summary>
	/// iTween calls this by the name in its onComplete string, so renaming it stops the flag from
	/// being reset.
	/// </summary>
	void animationFinished(){
		isAnimationFinished = true;
	}
	public bool isFinished(){
		return isAnimationFinished;
	}
	public void entryAnimation(){
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1, 1, 0.1f), "time", 0.4f, "easeType", iTween.EaseType.easeOutBack));
	}
}
