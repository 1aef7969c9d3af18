/*
 * Sends the agent to a point from the sound-control component, plays an "UnHappy" reaction there,
 * then returns it to the player anchor. The task only runs when the animator's current layer-0
 * state is tagged "Idle"; otherwise it succeeds on the first tick without moving. The moves are
 * driven by IsArrive and IsBack, which OnStart resets: go out, wait at the target, go back, then
 * snap onto the anchor. While it runs, the player's repeat state machine is held at Stop, and
 * OnEnd sets it to PlayAction.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Movement;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityNavMeshAgent;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    [TaskDescription("Wander using the Unity NavMesh.")]
    [TaskCategory("Custom")]
    public class PlayerUnHappy : NavMeshAgentMovement
    {
        /// <summary>
        /// When true, the returning agent copies the anchor's world rotation; when false it takes
        /// the PlayerRotate Euler angles as local rotation.
        /// </summary>
        public bool IsRotate;
        private PlayerAniController PlayerControl;
        private PlayerSoundControl Control;

        [Tooltip("The agent has arrived when the square magnitude is less than this value")]
        public SharedFloat arriveDistance = 0.1f;
        [Tooltip("How far ahead of the current position to look ahead for a wander")]
        public SharedFloat wanderDistance = 20;
        [Tooltip("The amount that the agent rotates direction")]
        public SharedFloat wanderRate = 2;


        /// <summary>
        /// True while the agent stands at the target playing the reaction; false while it is
        /// travelling.
        /// </summary>
        private bool IsArrive;
		/// <summary>
		/// Set once the agent has turned back, so the next arrival ends the task.
		/// </summary>
		private bool IsBack;
		/// <summary>
		/// Seconds spent at the target since IsArrive was set.
		/// </summary>
		private float WaitedTime;
		public Vector3 PlayerRotate = Vector3.zero;

		public override void OnAwake()
		{
			base.OnAwake();

			if (PlayerControl == null)
            {
				PlayerControl = GetComponent<PlayerAniController>();
            }

            if (Control == null)
            {
                Control = GetComponent<PlayerSoundControl>();
            }
		}

		/// <summary>
		/// Set when the task starts outside an Idle-tagged state, so OnUpdate reports Success at
		/// once.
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
				// Setting a destination on an agent that is off the NavMesh fails in Unity, so the
				// outward move is skipped then.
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
				// The agent leaves only after more than one second and once the animator is no
				// longer in "UnHappy". At 60 fps that is at least 61 frames.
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
						// The return point is flattened to the agent's own height, the same way
						// Target flattens the outward point.
						dest.y = transform.position.y;
						navMeshAgent.destination = dest;
					}
				}
			}
			else
			if (!navMeshAgent.pathPending)
			{
				// Arrival is measured on the horizontal plane: the height difference is removed
				// before the squared distance is taken. With arriveDistance 0.1 the agent arrives
				// within about 0.316 units.
				Vector3 vecPos = transform.position;
				vecPos.y = navMeshAgent.destination.y;
				if (Vector3.SqrMagnitude(vecPos - navMeshAgent.destination) < arriveDistance.Value)
				{
					if (IsBack)
					{
						// The arrival tolerance leaves a small gap, so the agent is placed exactly
						// on the anchor.
						transform.position = PlayerControl.PlayerPos.position;
						if (IsRotate)
						{
							transform.rotation = PlayerControl.PlayerPos.rotation;
						}
						else
						{
							transform.localRotation = Quaternion.Euler(PlayerRotate);
						}
						// The agent is disabled so it cannot move the transform that was just
						// placed.
						navMeshAgent.enabled = false;

						return TaskStatus.Success;
					}
					else
					{
						// On the first arrival the agent stops running and faces PlayerRotate. It
						// fires the reaction and disables the agent so it stands still during the
						// wait.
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
			// Only the wander fields go back to their defaults; arriveDistance keeps its value.
			wanderDistance = 20;
			wanderRate = 2;
		}

		public override void OnEnd()
		{
			base.OnEnd();
            // Run is cleared only while the animator is active and enabled.
            if (catAni.isActiveAndEnabled)
            {
                catAni.SetBool("Run", false);
            }
			PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
		}

	}
}
