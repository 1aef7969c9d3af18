/*
 * Moves the player along a DOTween path when the controller reports the configured animation code,
 * and stops the move on other codes or on a drag. Both events share the IsMove flag, which stops a
 * repeated start from stacking tweens. The path's completion callback clears the flag and returns
 * the player to idle. Awake must find the controller before Start subscribes to it.
 */
using UnityEngine;
using System;
using DG.Tweening;



public class MoveBird : MonoBehaviour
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
        // Codes -1 and -2 only kill the running tween, and unlike other codes they leave the idle
        // position alone.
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

        if (e == CurrentAniType  && !IsMove)
        {
            IsMove = true;
           // Catmull-Rom curve through the recorded waypoints over MoveTime seconds at resolution
           // 8, with the transform looking 0.1 ahead along the path.
           playerControl.transform.DOPath(Path.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetLookAt(0.1f).SetAutoKill(true).OnComplete(HideChildItem);
        }
        else if (e == CurrentAniType && IsMove)
        {

        }
        else
        {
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
        // Drag code 1 stops the move where the player stands, without resetting its position.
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
