/*
 * Carries the shot bubble through an energy track. While ForceEable is set, each frame it finds
 * colliders within Size of this object, marks any Bubble not yet collided as collided, and passes
 * its rigidbody to ApplyForce. Only a shooter-layer object proceeds, and only when the shooter is
 * not already in an energy move. It then disables the track and tweens the object to moveCenter,
 * then to a point offset 20 units from moveUp. Finally it sets BubbleManager's _dx and _dy to a
 * fixed diagonal. Delayed calls then re-arm the track and clear _shooterEnergy.
 */
using UnityEngine;
using DG.Tweening;

public class EnergyMoveControl : MonoBehaviour {

	public enum Shape2D{
		Sphere, Raycast, Box
	}

	public enum ForceType2D{
		ForceAtPosition,
		Force,
		Torque,
		GravitationalAttraction,
	}
	
	private int				raycastHitListCount;
	private Collider2D[]	raycastHitList= new Collider2D[10];
	public	bool			ForceEable;
	public	float			Size;
	public	Transform	 	moveCenter;
	public  Transform		moveUp;
	private Vector3			verSet;
	private GameObject		control;
	private BubbleManager   bullmanager;
	public  bool			leftTrack;
	public 	AudioClip		sound;

	
	
	// Use this for initialization
	void Start () {
		control = GameObject.Find("Controller");
		bullmanager = control.GetComponent<BubbleManager>();
	}
	
	void Update()
	{
		
		if(ForceEable == true)
		{
			
			// raycastHitList has ten slots, so at most ten overlapping colliders are seen per
			// frame.
			raycastHitListCount = Physics2D.OverlapCircleNonAlloc(transform.position ,Size ,raycastHitList);
			
			for(int i = 0 ;i < raycastHitListCount ;i ++)
			{
				if(raycastHitList[i] != null)
				{
					Bubble bubble = raycastHitList[i].gameObject.GetComponent<Bubble>();
					if(bubble && bubble.isCollision == false)
					{
						raycastHitList[i].gameObject.GetComponent<Bubble>().isCollision = true;
					}
					else
					{
						continue;
					}

					
					Rigidbody2D rigid = raycastHitList[i].attachedRigidbody;
					
					if(rigid != null)
					{
						ApplyForce(rigid);
					}	
				}
			}
		}
	}
	
	

	void ApplyForce(Rigidbody2D rigid)
	{
		//only shooter bullet can processing
		if(rigid.gameObject.layer != G.ShooterLayer || bullmanager._shooter.isEnergyCollision == true)
			return;

		Singleton<AudioManager>.Instance.PlaySound(sound);
		bullmanager._shooterEnergy = true;
		ForceEable = false;
		bullmanager._shooter.isEnergyCollision = true;

		//move
		rigid.gameObject.transform.DOMove(moveCenter.transform.position, 0.1f)
			.SetEase(Ease.Linear)
			.SetAutoKill(true)
			.OnComplete(() => {
				MoveCenterComplete(rigid);
			});
	}
	
	//send to up
	void MoveCenterComplete(Rigidbody2D rigid)
	{	
		if(leftTrack)
		{
			// leftTrack picks the exit side: x + 20 for a left track, x - 20 otherwise, matching
			// the sign of the _dx set in MoveComplete.
			verSet.Set(moveUp.transform.position.x + 20,moveUp.transform.position.y + 20,moveUp.transform.position.z);
		}
		else
		{
			verSet.Set(moveUp.transform.position.x - 20,moveUp.transform.position.y + 20,moveUp.transform.position.z);
		}

		
		rigid.gameObject.transform.DOMove(verSet, 0.1f)
			.SetEase(Ease.Linear)
			.SetAutoKill(true)
			.OnComplete(() => {
				MoveComplete(rigid.gameObject);
			});
	}
	

	
	void MoveComplete (GameObject obj)
	{
		bullmanager._shooter.isEnergyCollision = false;
		
		if(leftTrack)
		{
			bullmanager._dx = 0.5f;
		}
		else
		{
			bullmanager._dx = -0.5f;
		}
		
		bullmanager._dy = 0.7f;
		Invoke ("setEanbel",0.1f);
		Invoke ("setEnergyCollision",0.104f);
	}
	
	void setEanbel()
	{
		ForceEable = true;
	}
	
	void setEnergyCollision()
	{
		bullmanager._shooterEnergy = false;
	}
}
