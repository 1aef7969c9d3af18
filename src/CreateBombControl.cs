/*
 * Counts shots for a bomb-making piece. Each CreateBombStart while visible turns Center a further
 * 60 degrees and opens the up, right and left parts in turn. The fourth call reverses all three
 * and asks BubbleManager.GiveBombBubble for bombs at the three part positions. HitCreate undoes
 * one step when the hit index matches selfIndex, and otherwise counts as a shot. Becoming visible
 * restarts the count.
 */
using UnityEngine;
using DG.Tweening;

public class CreateBombControl : MonoBehaviour {

	public Animation	UpAni;
	public Animation	LeftAni;
	public Animation	RightAni;
	public Transform	UP;
	public Transform	Left;
	public Transform	Right;
	public Transform    Center;
	private Vector3		SetVec;
	
	private bool		CanCreateBomb;
	private int			shootCount;
	private int			rotateAngle;
	private BubbleManager manager;

	public Index selfIndex;
	void Start () {
		GameObject controller = GameObject.FindGameObjectWithTag("BallController");
		if(controller)
		{
			manager = controller.GetComponent<BubbleManager>();
		}
	}

	void OnBecameVisible()
	{
		shootCount = 0;
		CanCreateBomb = true;
	}

	void OnBecameInvisible()
	{
		CanCreateBomb = false;
	}

	public void CreateBombStart()
	{
		if(CanCreateBomb)
		{
			// The angle steps by -60 and wraps to 0 at -360. For example, from 0 the fourth call
			// reaches -240, and its extra turn then targets -60.
			rotateAngle -= 60;
			
			if(rotateAngle == -360)
			{
				rotateAngle = 0;
			}
		
			SetVec.Set(0,0,rotateAngle);
			Center.DOLocalRotate(SetVec,0.2f).SetAutoKill(true);
			
			shootCount ++;
			
			if(shootCount == 1)
			{
				UpAni["ball_98_ani"].speed = 1.0f;
				UpAni.Play();
			}
			else if(shootCount == 2)
			{
				RightAni["ball_98_ani"].speed = 1.0f;
				RightAni.Play();
			}
			else if(shootCount == 3)
			{
				LeftAni["ball_98_ani"].speed = 1.0f;
				LeftAni.Play();
			}
			else if(shootCount == 4)
			{
				SetVec.Set(0,0,rotateAngle + 180);
				Center.DOLocalRotate(SetVec,0.2f).SetAutoKill(true);
				UpAni["ball_98_ani"].speed = -1.0f;
				UpAni.Play();
				
				RightAni["ball_98_ani"].speed = -1.0f;
				RightAni.Play();
				
				LeftAni["ball_98_ani"].speed = -1.0f;
				LeftAni.Play();
				shootCount = 0;
				manager.GiveBombBubble(UP.position,Left.position,Right.position);
			}
		}
	}
	
	public void HitCreate(Index hitIndex)
	{
		// A hit on this piece closes the most recently opened part and turns the angle back by 60.
		// With shootCount 0 no part closes, but the angle still turns.
		if(hitIndex.col == selfIndex.col && hitIndex.row == selfIndex.row)
		{
			if(shootCount == 1)
			{
				UpAni["ball_98_ani"].speed = -1.0f;
				UpAni.Play();
				shootCount = 0;
			}
			else if(shootCount == 2)
			{
				RightAni["ball_98_ani"].speed = -1.0f;
				RightAni.Play();
				shootCount = 1;
			}
			else if(shootCount == 3)
			{
				LeftAni["ball_98_ani"].speed = -1.0f;
				LeftAni.Play();
				shootCount = 2;
			}
			rotateAngle += 60;
			
			if(rotateAngle == 360)
			{
				rotateAngle = 0;
			}
			
			SetVec.Set(0,0,rotateAngle);
			Center.DOLocalRotate(SetVec,0.2f).SetAutoKill(true);
		}
		else
		{
			CreateBombStart();
		}
	}

}
