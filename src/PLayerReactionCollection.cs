/*
 * Holds an ordered list of PlayerReaction assets, initializes each one once at Start, and on React
 * starts each one's delayed coroutine on this component. Before a transfer reaction runs, it
 * passes along the interaction object that ClickFoodTrigger set.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerReactionCollection : MonoBehaviour {
    
    [HideInInspector]
    public InteractionObject interactionObj;

    public PlayerReaction[] reactions = new PlayerReaction[0];
    void Start()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            reactions[i].Init();
        }
    }
    public void React()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            PLayerFinalIkTransferReaction _final_ik_transfer_reaction = reactions[i] as PLayerFinalIkTransferReaction;
            if (_final_ik_transfer_reaction)
            {
                _final_ik_transfer_reaction.interactionObj = interactionObj;
            }
            reactions[i].React(this);
        }
    }
}
