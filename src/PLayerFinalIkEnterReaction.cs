/*
 * After its delay, starts a FinalIK interaction of effect_type on interactionObj; it does nothing
 * while no object is set. It finds a scene InteractionSystem at init if none is assigned, and
 * ProductFood fills in both fields each time it spawns food.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkEnterReaction : PlayerReaction
{
    [HideInInspector]
    public InteractionSystem interactionSystem;
    public InteractionObject interactionObj;
    public FullBodyBipedEffector effect_type = FullBodyBipedEffector.RightHand;

    protected override void SpecificInit()
    {
        base.SpecificInit();
        if (!interactionSystem)
        {
            interactionSystem = FindObjectOfType<InteractionSystem>();
        }
    }
    protected override void ImmediateReaction()
    {
        if (interactionObj)
        {
            interactionSystem.StartInteraction(effect_type, interactionObj, true);
        }
    }

}
