/*
 * A conditional that succeeds at random, with chance 1/Probability on each evaluation.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Unity.Component;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    [TaskDescription("Control Time change")]
    [TaskCategory("Custom")]
    public class TimeControl : Conditional
    {
        public int Probability = 5;
        public bool IsSleep = true;
        public TimeControl()
        {
        }

        public override TaskStatus OnUpdate()
        {
            // The int overload excludes the upper bound. With Probability 5 the roll is 0 to 4, so
            // Success comes one time in five; with Probability 1 it always comes.
            int Rdm = UnityEngine.Random.Range(0, Probability);
            if (Rdm == 0)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}
