/*
 * Moves the player along a DOTween path when the controller reports CurrentAniType, and cancels
 * the move on a drag or any other code. IsMove records whether a path tween is running, so a
 * repeat of the same code while moving does nothing. Path completion clears the flag and returns
 * to idle. Subscription happens in Start, after Awake has located the controller.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class MoveCatThree : MonoBehaviour
{
    public PlayerAniController playerControl;
    public DOTweenPath Path;
    public int CurrentAniType = 2;

    public float MoveTime = 10;
    private bool IsMove;

    void Awake()
    {
        if (playerControl == null)
            playerControl = FindObjectOfType<PlayerAniController>();
    }
    void Start()
    {
        playerControl.MoveComplete += new PlayerAniController.EventHandler(HandleMoveComplete);
        playerControl.DragEvent += new PlayerAniController.EventHandler(OnDrag);
    }
    void HandleMoveComplete(object sender, int e)
    {
        // Codes -1 and -2 stop the tween without moving the player back to its idle position.
        if (e == -1 && IsMove)
        {
            playerControl.transform.DOKill();
            IsMove = false;
            CancelInvoke();
            return;
        }

        if (e == -2 && IsMove)
        {
            playerControl.transform.DOKill();
            IsMove = false;
            CancelInvoke();
            return;
        }

        if (e == CurrentAniType && !IsMove)
        {
            IsMove = true;
           // The waypoints come from the DOTweenPath component, and the tween is auto-killed once
           // HideChildItem has run.
           playerControl.transform.DOPath(Path.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetLookAt(0.1f).SetAutoKill(true).OnComplete(HideChildItem);
        }
        else if (e == CurrentAniType && IsMove)
        {

        }
        else
        {
            // A different code while moving aborts the tween and snaps the player back to idle.
            if (IsMove)
            {
                playerControl.transform.DOKill();
                IsMove = false;
                CancelInvoke();
                playerControl.ResetPlayerIdlePos();
            }
        }
       
    }

    void OnDrag(object sender, int e)
    {
        // Drag code 1 halts the tween in place.
        if (e == 1)
        {
            playerControl.transform.DOKill();
            IsMove = false;
            CancelInvoke();
        }
    }

    void HideChildItem()
    {
        IsMove = false;
        playerControl.playerAni.SetTrigger("EnterIdle");
        playerControl.ResetPlayerIdlePos();
    }
    void OnDestroy()
    {
        playerControl.MoveComplete -= new PlayerAniController.EventHandler(HandleMoveComplete);
    }
    
}
