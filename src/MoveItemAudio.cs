/*
 * Plays a clip through the player controller MoveTime seconds after the controller reports the
 * configured code, unless another code arrives first. IsMove marks a pending timer. Code -1 or any
 * other code cancels it, and playback clears it.
 */
using UnityEngine;

public class MoveItemAudio : MonoBehaviour {
    public PlayerAniController playerControl;
    public int CurrentAniType = 2;
    public AudioClip Clip;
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
            // Invoke finds the method by name, so renaming PlayAudio silently stops the timer from
            // firing.
            Invoke("PlayAudio",MoveTime);
        }
        else if (e == CurrentAniType && IsMove)
        {

        }
        else
        {
            // Unlike code -1, an unrelated code only cancels here because there is no position to
            // restore.
            if (IsMove)
            {
                
                IsMove = false;
                CancelInvoke();
            }
        }
    }
    void PlayAudio()
    {
        playerControl.PlayAudio(Clip, false);
        HideChildItem();
    }
        void HideChildItem()
    {
        IsMove = false;
    }

    void OnDestroy()
    {
        playerControl.MoveComplete -= new PlayerAniController.EventHandler(HandleMoveComplete);
    }
}
