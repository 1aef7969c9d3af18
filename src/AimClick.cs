/*
 * Lets a left click on a named surface make the character aim at it. A hit plays that surface's
 * sound, sets TargetPos from the hit point and enables the AimIK. Update then eases this object to
 * TargetPos, holds it there for DelayBackTime, eases it back to pin and disables the aim. SetIK
 * passes the object's position to the solver on every aiming frame. Clicks are ignored over UI, or
 * while BathRoomControl reports shower, sponge, moving or pee activity.
 */
using UnityEngine;

using RootMotion.FinalIK;
using UnityEngine.EventSystems;

public class AimClick : MonoBehaviour
{
    public BathRoomControl BathControl;
    public PlayerAniController PlayerAniControl;

    public AimIK aimIK;//骨骼对象
    public Transform pin;//目标

    public Vector3 TargetPos;//匹配的手部位置

    /// <summary>
    /// This is the number of seconds the object must stay within 0.01 of TargetPos before the
    /// return starts; AimTime grows only while that holds.
    /// </summary>
    float DelayBackTime = 0.3f;//完全平正才准备移动，在这时间内允许时间差
    float AimTime;//平正时间

    public AudioSource AudioSet;
    public AudioClip ClickWallClip;//墙壁声音
    public AudioClip ClickToiletClip;//马桶声音
    public AudioClip ClickDoorClip;//门声音
    public AudioClip ClickFloorClip;//地板声音

    bool IsBack;//是否在返回
    bool IsAim;//瞄准状态

    /// <summary>
    /// Each enable starts from rest, with aiming off and the object placed at pin, so the first aim
    /// begins from the solver's resting point.
    /// </summary>
    private void OnEnable()
    {
        IsBack = false;
        IsAim = false;
        aimIK.enabled = false;

        transform.position = pin.position;
    }
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefsKey.IsMouseOverUGUI)
        {
            return;
        }

        // This second UI check returns early only on press and release frames.
        if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
        {
            if(PlayerPrefsKey.IsMouseOverUI)
            {
                return;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            if(
                BathControl.IsUseShower ||
                BathControl.IsUseSponge ||
                BathControl.IsMove ||
                BathControl.IsPee)
            {
                return;
            }
            //从摄像机发出到点击坐标的射线 
            bool IsHit = false;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            //创建一个layermask对象，只对这一层进行检测
            LayerMask mask = 1 << LayerMask.NameToLayer("Wash") | 1 << LayerMask.NameToLayer("PlayerAni");
            if (Physics.Raycast(ray, out hit, 50f, mask.value))
            {
                    if (hit.collider.gameObject.layer == LayerMask.NameToLayer("PlayerAni"))
                    {//点击到动画角色则结束射线
                        return;
                    }

                if (hit.collider.name.CompareTo("Wall") == 0)
                {//点击到墙壁
                    IsHit = true;
                    PlaySound(ClickWallClip);
                }
                else if(hit.collider.name.CompareTo("Floor") == 0)
                {
                    IsHit = true;
                    PlaySound(ClickFloorClip);
                }
                else if (hit.collider.name.CompareTo("Door") == 0)
                {
                    IsHit = true;
                    PlaySound(ClickDoorClip);
                }
                else if (hit.collider.name.CompareTo("Toilet") == 0)
                {//点击到马桶
                    IsHit = true;
                    PlaySound(ClickToiletClip, false);
                }

                if (IsHit)
                {
                    // The x coordinate stays at this object's current x, so aiming moves only in y
                    // and z. The clamps keep the point inside the room; for example, a hit at y
                    // 3.1, z 231 gives y 2.6, z 232.
                    TargetPos.Set(transform.position.x, hit.point.y ,hit.point.z);
                    TargetPos.y = Mathf.Clamp(TargetPos.y, 0.5f, 2.6f);
                    TargetPos.z = Mathf.Clamp(TargetPos.z, 232f, 235f);
                }
            }

            // A miss, or a hit on an unnamed collider, leaves any aim already running unchanged.
            if(IsHit)
            {
                // Clearing IsBack and AimTime lets a new click redirect an aim in progress, even
                // while it is returning.
                IsBack = false;
                aimIK.enabled = true;
                IsAim = true;
                AimTime = 0;
            }
        }

        // Nothing below runs until a hit starts an aim. After DelayCancelAim the object rests near
        // pin.
        if(IsAim == false)
        {
            return;
        }

        if (IsBack)
        {
            transform.position = Vector3.Slerp(transform.position, pin.position, Time.deltaTime * 5f);

            if (Vector3.Distance(transform.position, pin.position) <= 0.01f)
            {
                DelayCancelAim();//平正
            }
        }
        else
        {
            transform.position = Vector3.Slerp(transform.position, TargetPos, Time.deltaTime * 5f);

            if (Vector3.Distance(transform.position, TargetPos) <= 0.01f)
            {//抵达目标后延长平正时间 再做移动
                AimTime += Time.deltaTime;
                if (AimTime >= DelayBackTime)
                {
                    MoveBack();
                }
            }
        }

        // SetIK runs here in Update, after this frame's movement.
        SetIK();
    }

    void SetIK()
    {
        if (aimIK != null)
        {
            aimIK.solver.transform.LookAt(pin.position);
            aimIK.solver.IKPosition = transform.position;
        }
    }

    void MoveBack()
    {//开始移动回傳
        IsBack = true;
    }

    void DelayCancelAim()
    {//瞄准结束
        IsAim = false;
        aimIK.enabled = false;
    }

    /// <summary>
    /// Every clip puts the character's repeat state into PlayAction. With IsOnShot true the clip is
    /// layered on with PlayOneShot. With false it becomes the source's clip, and it is left alone
    /// if it is already playing, so repeated toilet clicks don't restart it.
    /// </summary>
    void PlaySound(AudioClip clip , bool IsOnShot = true)
    {
        PlayerAniControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;

        if(IsOnShot)
        {
            AudioSet.PlayOneShot(clip);
        }
        else
        {
            if(AudioSet.isPlaying && AudioSet.clip == clip)
            {
                return;
            }
            else
            {
                AudioSet.clip = clip;
                AudioSet.Play();
            }
        
        }
        

    }
}
