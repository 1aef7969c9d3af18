/*
 * Moves the agent toward a target transform, or the controller's Ball by default, with speed and
 * gait set by Strength. It follows the target as it moves and succeeds on arrival after clearing
 * the gait flags. OnEnd clears the shared target and position, so the next start falls back to the
 * Ball again.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    [TaskDescription("Seek the target specified using the Unity NavMesh.")]
    [TaskCategory("Custom/MoveMent")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}SeekIcon.png")]
    public class UseLaser : NavMeshAgentMovement
    {
		[Tooltip("The transform that the agent is moving towards")]
        public SharedTransform targetTransform;
		[Tooltip("If target is null then use the target position")]
        public SharedVector3 targetPosition;
		[Tooltip("The agent has arrived when the magnitude is less than this value")]
        public SharedFloat arriveDistance = 0.1f;

		[RequiredField]
		public SharedFloat Strength;
        private Vector3 prevPosition;

        // Move towards the target
        public override void OnStart()
        {
			if (targetTransform.Value == null)
			{
				// With no target transform set, the Ball becomes the target; OnEnd clears it after
				// each run.
				targetTransform.Value = GetComponent<PlayerAniController>().Ball.transform;
			}

			base.OnStart();
            ChangeSpeed();
			navMeshAgent.destination = Target();
        }

		/// <summary>
		/// All gait flags are cleared first, so exactly one is left set. Strength up to 30 walks at
		/// speed 1 and up to 60 trots at 2; above that it runs at 4. For example, Strength 45 trots
		/// at speed 2.
		/// </summary>
		private void ChangeSpeed()
		{
			catAni.SetBool("Walk", false);
			catAni.SetBool("Trot", false);
			catAni.SetBool("Run", false);
			if (Strength.Value<=30)
			{
				navMeshAgent.speed = 1f;
				catAni.SetBool("Walk", true);
			}
			else
			if (Strength.Value <= 60)
			{
				navMeshAgent.speed = 2f;
				catAni.SetBool("Trot", true);
			}
			else
			{
				navMeshAgent.speed = 4f;
				catAni.SetBool("Run", true);
			}
		}

        // Return success when the agent has arrived
        public override TaskStatus OnUpdate()
        {
            // remainingDistance is read only once the path is no longer pending.
            if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance < arriveDistance.Value)
            {
				catAni.SetBool("Walk", false);
				catAni.SetBool("Trot", false);
				catAni.SetBool("Run", false);
				return TaskStatus.Success;
            }

			// The target position needs to be updated
			if (prevPosition != Target()) {
				// The agent repaths only when the target has changed position.
				prevPosition = Target();
				navMeshAgent.destination = prevPosition;
			}
			return TaskStatus.Running;
        }

		private Vector3 Target()
		{
			// A transform target takes priority; targetPosition is the fallback.
			if (targetTransform.Value != null) {
				return targetTransform.Value.position;
			}
			return targetPosition.Value;
		}

        // Reset the public variables
        public override void OnReset()
        {
            base.OnReset();
			arriveDistance = 0.1f;
			targetTransform = null;
			targetPosition = Vector3.zero;
        }

        public override void OnEnd()
        {
			// Both shared targets are cleared so no target is carried over into the next run.
			targetTransform.Value = null;
			targetPosition.Value = Vector3.zero;
        }
    }
}
