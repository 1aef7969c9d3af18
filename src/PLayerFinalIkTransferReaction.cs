/*
 * Runs the same FinalIK start as the enter reaction, but its interactionObj is hidden from the
 * Inspector. PLayerReactionCollection.React overwrites that field with the collection's current
 * object just before each run.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkTransferReaction : PlayerReaction
{
    [HideInInspector]
    public InteractionSystem interactionSystem;
    [HideInInspector]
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
