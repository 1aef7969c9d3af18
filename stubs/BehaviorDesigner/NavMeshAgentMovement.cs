// Stand-in for Behavior Designer Movement's NavMesh task base (this game's version also keeps the pet's Animator).
using UnityEngine;
using UnityEngine.AI;

namespace BehaviorDesigner.Runtime.Tasks.Movement
{
    public abstract class NavMeshAgentMovement : Action
    {
        protected NavMeshAgent navMeshAgent;
        protected Animator catAni;

        public override void OnAwake()
        {
            navMeshAgent = GetComponent<NavMeshAgent>();
            catAni = gameObject.GetComponentInChildren<Animator>();
        }
    }
}
