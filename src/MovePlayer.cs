/*
 * Returns the player to its idle position MoveTime seconds after the controller reports the
 * configured code. Code -1 cancels the timer quietly, while any other code cancels it and resets
 * the position at once.
 */
using UnityEngine;
using System;

public class MovePlayer : MonoBehaviour
{
    public PlayerAniController playerControl;
    public int CurrentAniType = 2;

    public float MoveTime = 10;
    private bool IsMove;

    void Awake()
    {
        // Awake always replaces an Inspector-assigned controller with the first one found in the
        // scene.
        playerControl = FindObjectOfType<PlayerAniController>();
    }
    void Start()
    {
        playerControl.MoveComplete += new PlayerAniController.EventHandler(HandleMoveComplete);
    }
    void HandleMoveComplete(object sender, int e)
    {
        if (e == -1 && IsMove)
        {
            IsMove = false;
            CancelInvoke();
            return;
        }
        if (e == CurrentAniType && !IsMove)
        {
            IsMove = true;
            // The timer is name-based, so renaming HideChildItem breaks it silently.
            Invoke("HideChildItem", MoveTime);
        }
        else if (e == CurrentAniType && IsMove)
        {

        }
        else
        {
            if (IsMove)
            {
                IsMove = false;
                CancelInvoke();
                playerControl.ResetPlayerIdlePos();
            }
        }
    }
    void HideChildItem()
    {
        IsMove = false;
        playerControl.ResetPlayerIdlePos();
    }

    void OnDestroy()
    {
        playerControl.MoveComplete -= new PlayerAniController.EventHandler(HandleMoveComplete);
    }
}
