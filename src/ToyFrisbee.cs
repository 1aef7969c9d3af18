/*
 * Lets the first touch drag a frisbee and throw it, then flies it each frame until it lands, with
 * a shadow kept beneath it. Dragging moves it only while is_move_frisbee is set; that public flag
 * is only cleared here, and lifting the touch while it is set starts flight. In flight the frisbee
 * drifts toward negative x, climbing, then falling to the floor height while spinning. The public
 * methods give the dog a target point, report whether the frisbee is grounded, and swap it with
 * dogfrisbee for pickup and return.
 */
using UnityEngine;

public class ToyFrisbee : MonoBehaviour
{
	public static ToyFrisbee instance;
	public GameObject dogfrisbee;
	public GameObject frisbeeshade;
	public GameObject floor;
	public GameObject pet;
	public bool is_move_frisbee;

	private Vector3 snap_position = Vector3.zero;
	private Vector3 begin = Vector3.zero;
	/// <summary>
	/// Floor height for the frisbee; both dragging and flight keep y at or above it.
	/// </summary>
	private float distance_y = 0.15f;
	private Vector3 toy_begin_pos = Vector3.zero;
	private Vector3 begin_flay_pos = Vector3.zero;
	private bool is_flay;
	public AudioClip frisbeeshoot;
	public AudioClip frisbeedown;
	private bool is_top;
	private bool is_checktoget = true;
	private Vector3 _Toyposition = Vector3.zero;
	private Vector2 sample_screen_position = Vector2.zero;
	void  Awake()
	{
		instance = this;
	}

	void  Start()
	{
	}

	void  Update()
	{
		if (Input.touchCount > 0)
		{
			var _touch = Input.GetTouch(0);
			switch (_touch.phase)
			{
			case TouchPhase.Began:
				TouchBegin (_touch.position);
				break;
			case TouchPhase.Moved:
				TouchMove (_touch.position);
				break;
			case TouchPhase.Ended:
				TouchEnd (_touch.position);
				break;
			}
		}
		if (is_flay)
		{
			CheckFrisbeeFlay ();
		}
	}

	private void  CheckBallShade()
	{
		snap_position.Set (transform.position.x, 0.1f, transform.position.z);
		if (frisbeeshade != null)
		{
			frisbeeshade.transform.position = snap_position;
		}
	}

	void  TouchBegin(Vector3 begin_position)
	{
		begin = begin_position;
		toy_begin_pos = gameObject.transform.position;
	}

	private void  TouchMove(Vector3 move)
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit))
		{
			GameObject box = hit.collider.gameObject;
			if (box.name == this.gameObject.name)
			{	
			}
		}
		if (is_move_frisbee)
		{
			CheckMoveCollider (move);
		}
	}
	void  TouchEnd(Vector3 end)
	{
		if (is_move_frisbee)
		{
			//投出咯
			FrisbeeBeginFlay ();
		}

		is_move_frisbee = false;
	}

	private void  CheckMoveCollider(Vector3 move)
	{

		// Finger motion maps to world offsets. Horizontal motion moves z by 2.4 units per screen
		// width. Vertical motion moves x by a tenth of that in the opposite sense, and y by 5.6
		// units per screen height. For example, a 540-pixel swipe right on a 1080-wide screen
		// moves z by 1.2.
		float _x_ratio = 2.4f / Screen.width;
		float _y_ratio = ( 2.4f * 0.1f / Screen.width);
		float _y_ratio2 = ( 5.6f / Screen.height);
		// The floor test scales y with the small _y_ratio, so the frisbee stays pinned at 0.15
		// until that offset clears it; above the floor, y follows the larger _y_ratio2.
		if ((move.y - begin.y) * _y_ratio + toy_begin_pos.y <= distance_y)
		{
			snap_position.Set ((begin.y - move.y) * _y_ratio + toy_begin_pos.x, distance_y, (move.x - begin.x) * _x_ratio + toy_begin_pos.z);
		}
		else
		{
			snap_position.Set ((begin.y - move.y) * _y_ratio + toy_begin_pos.x, (move.y - begin.y) * _y_ratio2 + toy_begin_pos.y, (move.x - begin.x) * _x_ratio + toy_begin_pos.z);
		}
		gameObject.transform.position = snap_position;
		CheckBallShade ();
	}

	private void FrisbeeBeginFlay()
	{
		begin_flay_pos = transform.position;
		is_flay = true;
		is_top = false;
		is_checktoget = true;
	}

	private void  CheckFrisbeeFlay()
	{
		if(is_checktoget &&Vector3.Distance(begin_flay_pos,transform.position) >= 2)
		{
			is_checktoget = false;
		}
		// Landing ends flight and snaps y back to the floor height.
		if (gameObject.transform.position.y <= distance_y)
		{
			is_flay = false;
			snap_position.Set (gameObject.transform.position.x, distance_y, gameObject.transform.position.z);
			gameObject.transform.position = snap_position;
			CheckBallShade ();
			return;
		}

		if (is_top)
		{
			snap_position.Set (gameObject.transform.position.x - Time.deltaTime * 2, gameObject.transform.position.y - Time.deltaTime, gameObject.transform.position.z);

			if(floor != null)
			{
				// On descent, x stops 5 units inside the floor collider's negative-x edge while y
				// keeps falling.
				if(snap_position.x <= floor.transform.position.x - floor.GetComponent<BoxCollider>().size.x/2 + 5)
				{
					snap_position.Set(floor.transform.position.x - floor.GetComponent<BoxCollider>().size.x/2 + 5,snap_position.y - Time.deltaTime,snap_position.z);
				}
			}
		}
		else
		{
			snap_position.Set (gameObject.transform.position.x - Time.deltaTime * 2, gameObject.transform.position.y + Time.deltaTime, gameObject.transform.position.z);

			// The climb turns at 1.5 times the launch height. From y 2 it peaks past y 3, after
			// about a second at one unit per second.
			if (snap_position.y > begin_flay_pos.y + begin_flay_pos.y/2)
			{
				is_top = true;
			}
		}

		gameObject.transform.position = snap_position;
		CheckBallShade ();
		// The spin is 15 degrees per frame, so its speed depends on the frame rate.
		snap_position.Set (gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y + 15, gameObject.transform.eulerAngles.z);
		gameObject.transform.eulerAngles = snap_position;
	}


	//小狗拿飞盘找的位置。
	public Vector3 GetToyFrisbeePosition()
	{
		_Toyposition.Set(transform.position.x,0.1f,transform.position.z);
		return _Toyposition;
	}

	public bool GetCanDiao()
	{
		return !is_flay;
	}

	public void GetFrisBeeEnd()
	{
		dogfrisbee.SetActive(true);
		// The frisbee is moved 10 units down while dogfrisbee is shown; GetFirsBeeBackEnd sets it
		// back at floor height at the given point.
		snap_position.Set(gameObject.transform.position.x,gameObject.transform.position.y - 10,gameObject.transform.position.z);
		gameObject.transform.position = snap_position;
		CheckBallShade();
		if(frisbeeshade != null)
		{
			frisbeeshade.SetActive(false);
		}
	}

	public void GetFirsBeeBackEnd(Vector3 pos)
	{
		dogfrisbee.SetActive(false);
		snap_position.Set(pos.x,distance_y,pos.z);
		gameObject.transform.position = snap_position;
		CheckBallShade();
		if(frisbeeshade != null)
		{
			frisbeeshade.SetActive(true);
		}
		CheckBallShade();
	}

	//获取飞盘掉落地板的地方坐标，给小狗判断用。
	public Vector3 GetBackPosition()
	{
		Vector3 _pos = Vector3.zero;
		// The ray is cast from half the screen width and one-eighth of its height, and the result
		// is Vector3.zero unless the first hit is floor.
		sample_screen_position = new Vector2(Screen.width/2,Screen.height/8);
		Ray ray = Camera.main.ScreenPointToRay(sample_screen_position);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			GameObject _hit = hit.collider.gameObject;
			if(_hit == floor)
			{
				_pos = hit.point;
			}
		}
		
		return _pos;
	}
}
