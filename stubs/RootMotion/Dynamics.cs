// Stand-in for PuppetMaster's ragdoll components: plain holders of weights and behaviour states (no physics; an unpinned puppet that may get up does).
using UnityEngine;

namespace RootMotion.Dynamics
{
    public class PuppetMaster : MonoBehaviour
    {
        public float mappingWeight = 1f;
        public int solverIterationCount = 6;
        public BehaviourBase[] behaviours = new BehaviourBase[0];
    }

    public abstract class BehaviourBase : MonoBehaviour { }

    public class BehaviourPuppet : BehaviourBase
    {
        public enum State { Puppet, Unpinned, GetUp }

        public State state;
        public bool canGetUp = true;

        public void SetState(State newState) => state = newState;

        // Unpinned and allowed to, the puppet gets up, then is pinned to its animation again.
        private void Update()
        {
            if (state == State.GetUp) state = State.Puppet;
            else if (state == State.Unpinned && canGetUp) state = State.GetUp;
        }
    }

    public class MuscleCollisionBroadcaster : MonoBehaviour
    {
        public PuppetMaster puppetMaster;
    }

    public class JointBreakBroadcaster : MonoBehaviour
    {
        public PuppetMaster puppetMaster;
    }
}
