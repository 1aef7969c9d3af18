/*
 * Handles a shot bubble hitting this object. It marks the bubble as collided and reflects the
 * contact offset into BubbleManager.PositionOfCollider. It also plays the bomb clip and briefly
 * scales the child up to 1.2 and back. Bubbles of type Color11, Color13 or Color14, and bubbles
 * that are not shooters, are ignored. In game types four and seven it also has RoundedLevel
 * rotate, using the shoot point's screen position and this object's position.
 */
using UnityEngine;
using DG.Tweening;

public class BounceControl : MonoBehaviour {

	private GameObject control;
	private BubbleManager bullManager;
	public  AudioClip   bomb;
	public	GameObject	child;

	private Vector3  setPointTemp = new Vector3(0,0,0);
	private Vector3	 scaleTemp = new Vector3(1.2f,1.2f,1f);

	// Use this for initialization
	void Start () {
		control = GameObject.Find("Controller");
		bullManager = control.GetComponent<BubbleManager>();
	}
	


	 void OnCollisionEnter2D(Collision2D col)
     {
				Bubble bubble = col.gameObject.GetComponent<Bubble>();
				if(col.gameObject == null || bubble == null) {
					return;
				}

				if(bubble.type == Bubble.Type.Color11 || 
					bubble.type == Bubble.Type.Color13 || 
					bubble.type == Bubble.Type.Color14) {
					return;
				}

		 		if(bubble.isShooter == true){
						bubble.isCollision=true;

						ContactPoint2D  point = col.contacts[0] ;
					
						setPointTemp.Set(point.point.x,point.point.y,0);
					
						// The contact point is first made relative to BouncePosition, then
						// mirrored about the contact normal, so PositionOfCollider holds a
						// reflected offset rather than a world point.
						setPointTemp -= bullManager.BouncePosition;
					
						bullManager.PositionOfCollider = Vector2.Reflect(setPointTemp,-point.normal);
						Singleton<AudioManager>.Instance.PlaySound(bomb);

						//set weapen scale
						scaleTemp.Set(1.2f,1.2f,1);
						child.transform.DOScale(scaleTemp,0.1f) .SetEase(Ease.InOutSine).OnComplete(scaleComplete);
						
						if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven)
						{
							RoundedLevel.Instance.Rotate(Camera.main.WorldToScreenPoint(bullManager.shoot_point.transform.localPosition),transform.position, bullManager._boundRect, bullManager._grid);
						}
					
				}
				else
					return;
     }

	//Landing scale quickly back to normal
	void scaleComplete(){
		child.transform.DOScale(Vector3.one,0.1f) .SetEase(Ease.InOutSine);
	}
}
