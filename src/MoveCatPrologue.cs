/*
 * On code -1, runs the player along a path with rotation held to the Y axis. It then resets the
 * player to idle, re-enables its behavior tree and re-initialises the cat expression. It
 * subscribes only when a controller is assigned in the Inspector, and its disable and destroy
 * handlers check the same reference.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class MoveCatPrologue : MonoBehaviour
{
    public PlayerAniController playerControl;
    public DOTweenPath Path;
    public int CurrentAniType = 2;
    public Transform StartPos;
    public float MoveTime = 10;
    public PlayerExpressCat CatExpressSet;

    void Awake()
    {
        if(playerControl != null)
            playerControl.MoveComplete += new PlayerAniController.EventHandler(HandleMoveComplete);
    }

    public void HandleMoveComplete(object sender, int e)
    {
        if (e == -1)
        {
            playerControl.transform.DOKill();
            // Locking rotation on X and Z lets the look-at turn the cat only around Y, and
            // position is left unconstrained.
            playerControl.transform.DOPath(Path.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetOptions(AxisConstraint.None, AxisConstraint.X | AxisConstraint.Z).SetLookAt(0.1f).SetAutoKill(true).OnComplete(HideChildItem);
            return;
        }
    }

    void OnDisable()
    {
        if(playerControl != null)
        playerControl.transform.DOKill();
    }
    void HideChildItem()
    {
        playerControl.transform.rotation = Quaternion.Euler(Vector3.zero);
        playerControl.playerAni.SetTrigger("EnterIdle");
        playerControl.ResetPlayerIdlePos();
        if (playerControl.PlayerTree != null)
            playerControl.PlayerTree.EnableBehavior();

        // The expression reset is optional and runs only when an expression component is assigned.
        if (CatExpressSet != null)
            CatExpressSet.InitExpress();
    }

    void OnDestroy()
    {
        if (playerControl != null)
            playerControl.MoveComplete -= new PlayerAniController.EventHandler(HandleMoveComplete);
    }
}
