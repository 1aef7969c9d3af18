/*
 * Does the same out-react-return sequence as PlayerUnHappy, with three differences. In OnAwake it
 * finds PlayerAniController on this object, or, when the object's name contains "Puppy_Model2",
 * under the parent instead. On return it sets only rotation, not position. OnEnd clears Run
 * without checking the animator's state. The task succeeds at once if the animator is not in an
 * Idle-tagged state. It holds the repeat state machine at Stop until OnEnd sets PlayAction.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Movement;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
	[TaskDescription("Wander using the Unity NavMesh.")]
	[TaskCategory("Custom")]
	public class PlayerUnHappyHusky : NavMeshAgentMovement
	{
		public bool IsRotate;
		private PlayerAniController PlayerControl;
		private PlayerSoundControl Control;
		/// <summary>
		/// OnAwake overwrites this from the object's name, so any value set in the inspector does
		/// not last.
		/// </summary>
		public bool IsPlayer2;

		[Tooltip("The agent has arrived when the square magnitude is less than this value")]
		public SharedFloat arriveDistance = 0.1f;
		[Tooltip("How far ahead of the current position to look ahead for a wander")]
		public SharedFloat wanderDistance = 20;
		[Tooltip("The amount that the agent rotates direction")]
		public SharedFloat wanderRate = 2;


		/// <summary>
		/// True while waiting at the target; IsBack marks the return leg; WaitedTime counts seconds
		/// at the target.
		/// </summary>
		private bool IsArrive;
		private bool IsBack;
		private float WaitedTime;
		public Vector3 PlayerRotate = Vector3.zero;

		public override void OnAwake()
		{
			base.OnAwake();

			if (gameObject.name.Contains("Puppy_Model2"))
			{
				IsPlayer2 = true;
			}
			else
			{
				IsPlayer2 = false;
			}
			if (!IsPlayer2)
			{
				if (PlayerControl == null)
				{
					PlayerControl = GetComponent<PlayerAniController>();
				}
			}
			else
			{
				if (PlayerControl == null)
				{
					// GetComponentInChildren searches the parent and all its descendants, so this
					// object's own controller can also be returned. This branch needs the object
					// to have a parent.
					PlayerControl = transform.parent.GetComponentInChildren<PlayerAniController>();
				}
			}

			if (Control == null)
			{
				Control = GetComponent<PlayerSoundControl>();
			}
		}

		/// <summary>
		/// Set when the task starts outside an Idle state, so OnUpdate returns Success without
		/// moving.
		/// </summary>
		private bool NotIdle=false;
		public override void OnStart()
		{
			NotIdle = false;
			if (catAni.GetCurrentAnimatorStateInfo(0).IsTag("Idle"))
			{
				base.OnStart();
				IsArrive = false;
				IsBack = false;
				WaitedTime = 0;
				if (navMeshAgent.isOnNavMesh)
				{
					navMeshAgent.destination = Target();
				}

				PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
				catAni.SetBool("Run", true);
				navMeshAgent.speed = 4f;
			}
			else
			{
				NotIdle = true;
			}
		}

		public override TaskStatus OnUpdate()
		{
			if (NotIdle)
			{
				return TaskStatus.Success;
			}

			if (IsArrive)
			{
				// The agent turns back only after more than one second and after the "UnHappy"
				// state has finished.
				WaitedTime += Time.deltaTime;
				if (WaitedTime>1)
				{
					if (!catAni.GetCurrentAnimatorStateInfo(0).IsName("UnHappy"))
					{
						IsBack = true;
						IsArrive = false;
						navMeshAgent.enabled = true;
						catAni.SetBool("Run", true);

						Vector3 dest = PlayerControl.PlayerPos.position;
						dest.y = transform.position.y;
						navMeshAgent.destination = dest;
					}
				}
			}
			else
			if (!navMeshAgent.pathPending)
			{
				Vector3 vecPos = transform.position;
				vecPos.y = navMeshAgent.destination.y;
				// Horizontal squared distance: the agent's height is replaced with the
				// destination's before comparing with arriveDistance.
				if (Vector3.SqrMagnitude(vecPos - navMeshAgent.destination) < arriveDistance.Value)
				{
					if (IsBack)
					{
						// Unlike PlayerUnHappy, the agent stays where the arrival check stopped
						// it; only its rotation is set.
						if (IsRotate)
						{
							transform.rotation = PlayerControl.PlayerPos.rotation;
						}
						else
						{
							transform.localRotation = Quaternion.Euler(PlayerRotate);
						}
						navMeshAgent.enabled = false;

						return TaskStatus.Success;
					}
					else
					{
						// On the first arrival the agent stops and faces PlayerRotate, fires the
						// reaction and disables the agent for the wait.
						catAni.SetBool("Run", false);
						transform.localRotation = Quaternion.Euler(PlayerRotate);
						catAni.SetTrigger("UnHappy");
						IsArrive = true;
						navMeshAgent.enabled = false;
					}
				}
			}
			return TaskStatus.Running;
		}

		private Vector3 Target()
		{
			Vector3 vec3 = Control.GetPos();
			vec3.y = transform.position.y;
			return vec3;
		}

		// Reset the public variables
		public override void OnReset()
		{
			wanderDistance = 20;
			wanderRate = 2;
		}

		public override void OnEnd()
		{
			base.OnEnd();
			// Run is cleared unconditionally, whatever the animator's enabled state.
			catAni.SetBool("Run", false);
			PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
		}

	}
}
