/*
 * Chooses the cat's touch sounds. Controller touch events step through a clip array for each body
 * region, and head touches from the sound controller step through HeadSound. Repeated touches on
 * one region advance a counter, and touching a new region resets it to 0. Reaching the end of an
 * array plays its last clip and restarts the sequence.
 */
using UnityEngine;
using System;
using FacebookAccess;


public class TouchSoundControl : MonoBehaviour
{
    public PlayerAniController playerControl;
    public PlayerSoundControl playerSound;
    public AudioClip[] HeadSound;
    public AudioClip[] BellySound;
    public AudioClip[] LeftFeetSound;
    public AudioClip[] RightFeetSound;
    int CurrentType;
    int TouchNumber;
    int HeadNumber;
    
    void Start()
    {
        playerControl.TouchCall += new PlayerAniController.EventHandler(HandleTouch);
        playerSound.TouchSoundCall += new PlayerSoundControl.EventHandler(TouchHead);
    }
    void HandleTouch(object sender, int e)
    {
        // Touching belly twice and then region 3 plays BellySound[0], BellySound[1], then
        // LeftFeetSound[0].
        if (e == CurrentType)
        {
            TouchNumber += 1;
            PlaySoundClip(CurrentType, TouchNumber);
        }
        else
        {
            CurrentType = e;
            TouchNumber = 0;
            PlaySoundClip(CurrentType, TouchNumber);
        }
    }

    void TouchHead(object sender, int e)
    {
        // The counter is raised before use, so with three head clips the calls play indexes 1, 2,
        // 2, then 1 again after the reset.
        HeadNumber += 1;
        if (HeadNumber >= HeadSound.Length)
        {
            playerControl.PlayAudio(HeadSound[HeadSound.Length - 1], true,false);
            HeadNumber = 0;
        }
        else
            playerControl.PlayAudio(HeadSound[HeadNumber], true, false);
    }

    void PlaySoundClip(int id, int number)
    {
        // Region 1 plays nothing from this method.
        if (id == 1)//头
        {
        }
        else if (id == 2)//腰
        {
            // With three belly clips, touches 0, 1 and 2 play in order. Touch 3 plays the last
            // clip and sets -1, so the next touch lands on 0.
            if (number >= BellySound.Length)
            {
                playerControl.PlayAudio(BellySound[BellySound.Length -1], true, false);
                TouchNumber = -1;//这里是 于 动画速度与音频速度不对等
            }
            else
                playerControl.PlayAudio(BellySound[number], true, false);
        }
        else if (id == 3)
        {
            if (number >= LeftFeetSound.Length)
            {
                playerControl.PlayAudio(LeftFeetSound[LeftFeetSound.Length - 1], true, false);
                TouchNumber = -1;//这里是 于 动画速度与音频速度不对等
            }
            else
                playerControl.PlayAudio(LeftFeetSound[number], true, false);
        }
        else if (id == 4)
        {
            if (number >= RightFeetSound.Length)
            {
                playerControl.PlayAudio(RightFeetSound[RightFeetSound.Length - 1], true, false);
                TouchNumber = -1;//这里是 于 动画速度与音频速度不对等
            }
            else
                playerControl.PlayAudio(RightFeetSound[number], true, false);
        }
    }
}
