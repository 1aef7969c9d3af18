using UnityEngine;

/// <summary>
/// On the pet's ragdoll root: DragPlayer tells it when a body part is grabbed and when the pet gets
/// up again. While dragged, the pet's own moves and the behaviour tree are stopped.
/// </summary>
public class PlayerIK : MonoBehaviour
{
    public PlayerAniController PlayerControl;

    public void StartDrag()
    {
        // SetDragState raises DragEvent, so path walks and item sessions stop on the spot.
        PlayerControl.SetDragState(true);
        if (PlayerControl.PlayerTree != null)
        {
            PlayerControl.PlayerTree.DisableBehavior();
        }
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
    }

    public void EndDrag()
    {
        PlayerControl.SetDragState(false);
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
        if (PlayerControl.PlayerTree != null)
        {
            PlayerControl.PlayerTree.EnableBehavior();
        }
    }
}
