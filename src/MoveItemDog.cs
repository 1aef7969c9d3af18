/*
 * Starts and ends the dog's item actions. When the player controller raises MoveComplete with a
 * code from 1 to 5, the matching handler is started and its drag button hidden. For the first four
 * items, the player's behavior tree and state machine are also taken out of idle. MoveType
 * remembers the last item, so MoveItemEnd can show its button again and OnDisable can stop it. The
 * frisbee, lighting and tornado handlers call back into MoveItemEnd and the progress and button
 * helpers, which forward to the shared CanDragPlayer.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class MoveItemDog : MonoBehaviour
{
    [Header("Player")]
    public PlayerAniController playerControl;

    /// <summary>
    /// Handlers picked by MoveType: 1 frisbee, 2 bone, 3 tornado, 4 ball, 5 lighting.
    /// HandleMoveComplete starts them and OnDisable stops the one last started.
    /// </summary>
    public MoveItemFrisBee FrisBeeControl;
    public MoveItemBone BoneControl;
    public MoveItemTornado TornadoControl;
    public MoveItemBall BallControl;
    public MoveItemLighting LightingControl;
    private int LightingNumber;
    public CanDragPlayer DragSet;
    void OnEnable()
    {
        // Falls back to a scene search when nothing was assigned, since every button and progress
        // call goes through DragSet.
        if (DragSet == null)
        {
            DragSet = FindObjectOfType<CanDragPlayer>();
        }
    }
    private void OnDisable()
    {
        if (playerControl != null
            && playerControl.repeatSet != null)
        {
            playerControl.IsMove = false;
            playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
        }
        // Stops only the item recorded in MoveType; while it is still 0, before any item has
        // started, no item is stopped.
        if (MoveType == 1 && FrisBeeControl != null)
        {
            FrisBeeControl.Stop();
        }
        else if (MoveType == 2 && BoneControl != null)
        {
            BoneControl.Stop();
        }
        else if (MoveType == 3 && TornadoControl != null)
        {
            TornadoControl.Stop();
        }
        else if (MoveType == 4 && BallControl != null)
        {
            BallControl.Stop();
        }
        else if (MoveType == 5 && LightingControl != null)
        {
            LightingControl.Stop();
        }
    }
    private void Start()
    {
        playerControl.MoveComplete += HandleMoveComplete;
        playerControl.DragEvent += OnDrag;
    }

    /// <summary>
    /// 0 until the first item starts, then the last item code from 1 to 5; MoveItemEnd does not
    /// clear it.
    /// </summary>
    private int MoveType;
    //1 ¬μ«ú, 2Ω˙¢_, 3εS§_, 4Ωs¢_, 5ÆO¡n
    private void HandleMoveComplete(object sender, int e)
    {
        // Codes outside 1 to 5 change nothing. Each item branch records MoveType, starts its
        // handler and hides its drag button; tornado, ball and lighting also show the progress
        // bar.
        if (e == 1)
        {
            MoveType = 1;
            FrisBeeControl.StartMove();
            DragSet.HideButton("Item1");
        }
        else if (e == 2)
        {
            MoveType = 2;
            BoneControl.StartMove();
            DragSet.HideButton("Item2");
        }
        else if (e == 3)
        {
            MoveType = 3;
            TornadoControl.StartMove();
            DragSet.HideButton("Item3");
            DragSet.ShowProgerss();
        }
        else if (e == 4)
        {
            MoveType = 4;
            BallControl.StartMove();
            DragSet.HideButton("Item4");
            DragSet.ShowProgerss();
        }
        else if(e==5)
        {
            MoveType = 5;
            // Checked before StartMove so it tells a first trigger from a repeat. A first trigger
            // adds 5 to the player state value; repeats add 5 minus the repeat count, so the
            // second adds 4, the fifth adds 1, and later ones add nothing.
            if (!LightingControl.IsMove)
            {
                LightingNumber = 0;
                DragSet.HideButton("Item5");
                DragSet.ShowProgerss();
                playerControl.AddPlayerStateValue(5);
            }
            else
            {
                LightingNumber++;
                int anger = 5 - LightingNumber;
                if(anger > 0)
                {
                    playerControl.AddPlayerStateValue(anger);
                }
            }
            LightingControl.StartMove();
        }
        if (e >= 1 && e <= 5)
        {
            // StartMove has just set LightingControl.IsMove, so every lighting trigger takes this
            // branch and only sets IsMove. The other items disable the behavior tree, put the
            // state machine in Stop and reset the idle position.
            if(e == 5
                && LightingControl.IsMove)
            {
                playerControl.IsMove = true;
            }
            else
            {
                if (playerControl.PlayerTree != null)
                {
                    playerControl.PlayerTree.DisableBehavior();
                }
                playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
                playerControl.IsMove = true;
                playerControl.ResetPlayerIdlePos();
            }
        }
    }

    /// <summary>
    /// Called back by item handlers when an action finishes or is stopped: restores the button for
    /// MoveType, returns the player to Idle, re-enables the behavior tree and hides the progress
    /// bar.
    /// </summary>
    public void MoveItemEnd()
    {
        if (MoveType == 1)
        {
            DragSet.ShowButton("Item1");
        }
        else if (MoveType == 2)
        {
            DragSet.ShowButton("Item2");
        }
        else if (MoveType == 3)
        {
            DragSet.ShowButton("Item3");
        }
        else if (MoveType == 4)
        {
            DragSet.ShowButton("Item4");
        }
        else if (MoveType == 5)
        {
            DragSet.ShowButton("Item5");
        }
        playerControl.IsMove = false;
        playerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
        if (playerControl.PlayerTree != null)
        {
            playerControl.PlayerTree.EnableBehavior();
        }
        DragSet.HideProgerss();
    }

    public void HideProgress()
    {
        DragSet.HideProgerss();
    }

    public void HideSpecialButton(string ButtonName)
    {
        DragSet.HideButton(ButtonName);
    }

    public void SetProgress(float value)
    {
        DragSet.SetProgress(value);
    }

    private void OnDrag(object sender, int e)
    {
        if (e == 1)
        {
        }
    }

    private void OnDestroy()
    {
        if (playerControl != null)
        {
            playerControl.MoveComplete -= HandleMoveComplete;
            playerControl.DragEvent -= OnDrag;
        }
    }
}
