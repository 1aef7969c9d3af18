/*
 * Picks a random idle variant each time the animator enters this sub-state machine.
 */
using UnityEngine;

public class RandomBehavior : StateMachineBehaviour
{
    public int Range;

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        // With Range 3, the draw is 0 to 4, and 3 or 4 fold to 0, so 0 comes up three times in
        // five.
        int _result = Random.Range(0, Range + 2);

        if (_result >= Range)
            _result = 0;

        animator.SetInteger("IdleType", _result);
    }
}
