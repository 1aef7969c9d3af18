/*
 * Makes the agent run at speed 6 toward a target transform or position and follows it while it
 * moves. On arrival it clears the Walk, Trot and Run flags, fires "PunchR" and succeeds. If no
 * target transform is set, the controller's Ball is written into the shared variable as the
 * target. The player's repeat state machine is held at Stop while the task runs and set to Idle in
 * OnEnd.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    [TaskDescription("Seek the target specified using the Unity NavMesh.")]
    [TaskCategory("Custom/MoveMent")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/Movement/documentation.php?id=3")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}SeekIcon.png")]
    public class Seek2 : NavMeshAgentMovement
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
        private PlayerAniController PlayerControl;

        // Move towards the target
        public override void OnStart()
        {
            // The controller is looked up again on every start; OnEnd uses the same reference.
            PlayerControl = GetComponent<PlayerAniController>();
            if (targetTransform.Value == null)
            {
                // The Ball is written into the shared variable, so it stays the target for later
                // runs and for other tasks reading it.
                targetTransform.Value = PlayerControl.Ball.transform;
            }
            PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
            base.OnStart();
            catAni.SetBool("Run", true);
            navMeshAgent.speed = 6f;
            navMeshAgent.destination = Target();
        }

        // Return success when the agent has arrived
        public override TaskStatus OnUpdate()
        {
            // remainingDistance is checked only once the path is computed; while it is pending the
            // value is not yet valid.
            if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance < arriveDistance.Value)
            {
                catAni.SetBool("Walk", false);
                catAni.SetBool("Trot", false);
                catAni.SetBool("Run", false);
                catAni.SetTrigger("PunchR");
                return TaskStatus.Success;
            }

            // The target position needs to be updated
            if (prevPosition != Target())
            {
                // The destination is only reassigned when the target has moved, so the path is not
                // requested every frame.
                prevPosition = Target();
                navMeshAgent.destination = prevPosition;
            }
            return TaskStatus.Running;
        }

        private Vector3 Target()
        {
            // A target transform takes priority over targetPosition; the position is used only
            // when no transform is set.
            if (targetTransform.Value != null)
            {
                return targetTransform.Value.position;
            }
            return targetPosition.Value;
        }

        // Reset the public variables
        public override void OnReset()
        {
            // Restores the default arrive distance and clears both targets.
            base.OnReset();
            arriveDistance = 0.1f;
            targetTransform = null;
            targetPosition = Vector3.zero;
        }

        public override void OnEnd()
        {
            // The repeat state machine is set to Idle and Run is cleared before the base cleanup
            // runs.
            PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
            catAni.SetBool("Run", false);
            base.OnEnd();
        }
    }
}
