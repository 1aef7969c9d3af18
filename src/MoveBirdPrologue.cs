/*
 * Replays a DOTween path on the player each time the controller reports code -1. It then resets
 * the player to an upright idle pose and re-enables its behavior tree. It subscribes in Awake and
 * kills the player's tweens when disabled.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class MoveBirdPrologue : MonoBehaviour
{
    public PlayerAniController playerControl;
    public DOTweenPath Path;
    public int CurrentAniType = 2;
    public Transform StartPos;
    public float MoveTime = 10;
  
    void Awake()
    {
        if (playerControl == null)
            playerControl = FindObjectOfType<PlayerAniController>();
        playerControl.MoveComplete += new PlayerAniController.EventHandler(HandleMoveComplete);
    }

    public void HandleMoveComplete(object sender, int e)
    {
        if (e == -1)
        {
            // Killing first makes a repeated -1 restart the path instead of running two tweens on
            // the same transform.
            playerControl.transform.DOKill();
            playerControl.transform.DOPath(Path.wps.ToArray(), MoveTime, PathType.CatmullRom, PathMode.Full3D, 8, Color.red).SetLookAt(0.1f).SetAutoKill(true).OnComplete(HideChildItem);
            return;
        }
    }
    void OnDisable()
    {
        playerControl.transform.DOKill();
    }
    void HideChildItem()
    {
        // A zero rotation undoes the turning that the path's look-at applied.
        playerControl.transform.rotation = Quaternion.Euler(Vector3.zero);
        playerControl.playerAni.SetTrigger("EnterIdle");
        playerControl.ResetPlayerIdlePos();
        if (playerControl.PlayerTree != null)
        playerControl.PlayerTree.EnableBehavior();
    }

    void OnDestroy()
    {
        playerControl.MoveComplete -= new PlayerAniController.EventHandler(HandleMoveComplete);
    }
    
}
