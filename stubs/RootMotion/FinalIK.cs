// Stand-in for Final IK's components: plain holders of their solver targets and interactions (no posing).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector { Body, LeftShoulder, RightShoulder, LeftThigh, RightThigh, LeftHand, RightHand, LeftFoot, RightFoot }

    [Serializable]
    public class IKSolverAim
    {
        public Transform transform;
        public Vector3 IKPosition;
    }

    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();
    }

    public class InteractionObject : MonoBehaviour { }

    public class InteractionSystem : MonoBehaviour
    {
        [NonSerialized] readonly Dictionary<FullBodyBipedEffector, InteractionObject> interactions = new Dictionary<FullBodyBipedEffector, InteractionObject>();

        public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt)
        {
            // interrupt is ignored; Final IK refuses a busy effector unless interrupt is true.
            if (interactionObject == null) return false;
            interactions[effector] = interactionObject;
            return true;
        }

        public InteractionObject GetInteractionObject(FullBodyBipedEffector effector)
            => interactions.TryGetValue(effector, out InteractionObject obj) ? obj : null;
    }
}
