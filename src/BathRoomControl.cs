/*
 * Runs a bathroom scene around the character. On enable, if the clean value is 90 or less,
 * MoveToToilet runs after two seconds: the character walks to the door or the screen fades, and it
 * is placed at PeePos. ToiletIdleSound then times the pee, which raises cleanliness each frame,
 * and the return to StandPos. Otherwise, holding the mouse on the sponge scrubs bubbles onto the
 * body and reveals the shower, and holding the shower rinses bubbles. The public IsUse, IsMove and
 * IsPee flags also gate AimClick. OnDisable cancels timers and resets bubbles, props and position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class BathRoomControl : MonoBehaviour
{
    [Header("Player")]
    public Transform StandPos;//站的位置
    public Transform PeePos;//尿的位置
    public Transform MoveEndPos;//移动到的门前
    public Animator PlayerAni;//动画对象
    public Transform PlayerTrans;
    /// <summary>
    /// Fetched from PlayerTrans on the first enable. Its TouchCall event is subscribed in OnEnable
    /// and unsubscribed in OnDisable.
    /// </summary>
    PlayerAniController PlayerAnicontrol;//控制动画的对象

    [Header("Other")]
    public Animator ToiletDoor;//门对象
    public Transform CameraTrans;//相机位置
    public Camera BathCamera;//摄影机
    public AimClick AimSet;
    [Header("Sponge")]
    public Transform SpongeDefaultTrans;//毛刷默认位置
    public Transform SpongeTrans;//毛刷位置
    public ParticleSystem BubbleEffect;//泡泡特效
    Collider SpongeCollider;//毛刷碰撞器
    public GameObject[] Bubbles;//可添加的泡泡类型
    [Header("ShowerWater")]
    public Transform ShowerTrans;//花洒位置
    public Transform ShowerDefaultTrans;//花洒预设位置
    public Transform ShowerPunchTrans;//按钮位置
    public GameObject WaterEffect;//水柱特效

    [Header("Value")]
    public float BubbleScale = 1;//泡泡缩放大小
    /// <summary>
    /// Added on every Update frame while peeing, so the total gain depends on frame rate.
    /// </summary>
    public float AddCleanValue = 0.01f;


    [Header("Audio")]
    public AudioSource AudioSet;
    public AudioClip BubbleClip;
    public AudioClip WaterClip;
    public AudioClip CloseDoorClip;
    public AudioClip ToiletClip;
    public AudioClip ToiletIdleClip;
    public FadeIn FadeSet;

    /// <summary>
    /// This is the running total of pee gains, and once it passes 60 the clean value stops rising.
    /// At 0.01 per frame that takes about 6000 frames. Nothing in this class resets it.
    /// </summary>
    public float AddValue;


    [HideInInspector]
    public bool IsUseSponge;//使用毛刷
    [HideInInspector]
    public bool IsUseShower;//使用花洒
    [HideInInspector]
    public bool IsMove;//移动中
    [HideInInspector]
    public bool IsPee;//是否正在尿尿

    /// <summary>
    /// Distance along the camera ray at which the dragged shower is placed.
    /// </summary>
    public float ShowerDistance = 4.5f;//花洒跟摄影机的距离
    public bool IsMoveToToilet = true;


    /// <summary>
    /// Holds every spawned bubble. Entries scaled to zero count as rinsed.
    /// </summary>
    [SerializeField]
    List<GameObject> AddBubbleList = new List<GameObject>();//已添加泡泡数量

    Vector3 SetVec;//设置位置的变数
    void OnEnable()
    {

        // IsMove is set at once, so Update and AimClick ignore input during the two-second wait
        // and the walk.
        if(PlayerStateManager.instance.PlayerValueClean <= 90)
        {
            IsMove = true;
            Invoke("MoveToToilet", 2f);
        }

        AimSet.enabled = true;

        if (PlayerAnicontrol == null)
        {
            PlayerAnicontrol = PlayerTrans.GetComponent<PlayerAniController>();
        }
        PlayerAnicontrol.TouchCall += TouchBodyCall;

        if(ToiletDoor)
        {
            ToiletDoor.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// CancelInvoke and StopAllCoroutines stop a pending MoveToToilet, DelayActionEnd or pee
    /// sequence, so the flags cleared here are not changed again afterwards.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
        IsMove = false;
        IsPee = false;
        ResetValue();
        StopAudio();
        PlayerAnicontrol.TouchCall -= TouchBodyCall;

        AimSet.enabled = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        SpongeCollider = SpongeTrans.GetComponent<Collider>();
    }

    // Update is called once per frame
    void Update()
    {
        // While walking, no input is handled at all.
        if (IsMove)
        {
            return;
        }

        if(IsPee)
        {
            AddValue += AddCleanValue;

            // The clean value rises only while the running total is at most 60; the return still
            // blocks all tool input while peeing.
            if(AddValue <= 60)
            {
                PlayerStateManager.instance.ChangeValueClean(AddCleanValue, true);
            }

            return;
        }

        // An active tool is handled before any check of what the press is on, so while holding one
        // tool the other cannot be picked up.
        if (Input.GetMouseButton(0))
        {
            if(IsUseSponge)
            {
                Vector3 point = Vector3.zero;
                Transform parent = null;

                if (GetMouseIsBody(out point, out parent))
                {
                    // The bubble is parented to the hit collider's parent so it moves with that
                    // body part. It grows from zero to BubbleScale over half a second.
                    GameObject Bubble =  Instantiate(Bubbles[Random.Range(0, Bubbles.Length)]);
                    Bubble.SetActive(true);

                    Bubble.transform.localScale = Vector3.zero;
                    Bubble.transform.DOScale(BubbleScale, 0.5f);

                    Bubble.transform.parent = parent;
                    Bubble.transform.position = point;


                    AddBubbleList.Add(Bubble);

                    // The first bubble reveals the shower and drops its button from 1.5 units
                    // above into place with a bounce.
                    if(!ShowerTrans.gameObject.activeSelf)
                    {
                        ShowerTrans.gameObject.SetActive(true);
                        ShowerPunchTrans.localPosition = new Vector3(0f, 1.5f, 0f);
                        ShowerPunchTrans.DOLocalMoveY(0 , 2f).SetEase(Ease.OutBounce).SetAutoKill(true);
                    }

                    // Each frame the sponge touches the body adds 1, for as long as the value is
                    // below 100.
                    if (PlayerStateManager.instance.PlayerValueClean < 100)
                    {
                        PlayerStateManager.instance.ChangeValueClean(1, true);
                    }
                }

                // The sponge follows the cursor 4 units along the camera ray, whether or not it is
                // over the body.
                Ray ray = BathCamera.ScreenPointToRay(Input.mousePosition);
                SetVec = ray.GetPoint(4f);

                SpongeTrans.position = SetVec;
            }
            else if(IsUseShower)
            {
                Ray ray = BathCamera.ScreenPointToRay(Input.mousePosition);
                SetVec = ray.GetPoint(ShowerDistance);
                SetVec.y = Mathf.Clamp(SetVec.y, 0.8f, 3.3f);
                SetVec.z = Mathf.Clamp(SetVec.z, 232f, 235f);
                ShowerTrans.position = SetVec;

                // Only z is compared, so any bubble within 0.15 of the shower's z shrinks to zero
                // over 0.7 s, whatever its height. For example, a shower at z 233.0 rinses bubbles
                // from 232.85 to 233.15.
                for (int i = 0; i < AddBubbleList.Count; i++)
                {
                    if(AddBubbleList[i].transform.localScale == Vector3.zero)
                    {//泡泡已被消除
                        continue;
                    }

                    float sub = AddBubbleList[i].transform.position.z - ShowerTrans.position.z;
                    if(sub >= -0.15f && sub <= 0.15f)
                    {
                        AddBubbleList[i].transform.DOScale(0f, 0.7f);
                    }
                }
            }
            else if(GetMouseIsSponge())
            {
                // With the sponge's collider off, body raycasts pass the sponge that now sits
                // under the cursor.
                IsUseSponge = true;
                BubbleEffect.gameObject.SetActive(true);
                SpongeCollider.enabled = false;

                PlayClip(BubbleClip , true);
                // IsMove and the Stop state hold the character still while a tool is in use.
                // DelayActionEnd releases them half a second after the button is let go.
                PlayerAnicontrol.IsMove = true;
                PlayerAnicontrol.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
            }
            else if(GetMouseIsShower())
            {
                IsUseShower = true;
                WaterEffect.SetActive(true);

                PlayClip(WaterClip, true);
                PlayerAnicontrol.IsMove = true;
                PlayerAnicontrol.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if(IsUseSponge)
            {
                IsUseSponge = false;
                SpongeTrans.position = SpongeDefaultTrans.position;
                BubbleEffect.gameObject.SetActive(false);
                SpongeCollider.enabled = true;

                StopAudio();
                Invoke("DelayActionEnd", 0.5f);
            }

            if(IsUseShower)
            {
                IsUseShower = false;
                // The shower springs back. RemoveBubble destroys only bubbles already shrunk to
                // zero, so bubbles still shrinking stay in the list until a later release or
                // reset.
                ShowerTrans.DOMove(ShowerDefaultTrans.position , 1f).SetEase(Ease.OutElastic);
                WaterEffect.SetActive(false);
                RemoveBubble();

                StopAudio();
                Invoke("DelayActionEnd", 0.5f);
            }
        }
    }



    void DelayActionEnd()
    {
        PlayerAnicontrol.IsMove = false;
        PlayerAnicontrol.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Idle;
    }

    /// <summary>
    /// Both this method and GetMouseIsShower match an exact collider name on the Wash layer within
    /// 50 units of the main camera.
    /// </summary>
    bool GetMouseIsSponge()
    {
        //从摄像机发出到点击坐标的射线 
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //创建一个layermask对象，只对这一层进行检测
        LayerMask mask = 1 << LayerMask.NameToLayer("Wash");
        if (Physics.Raycast(ray, out hit, 50f, mask.value))
        {
            if (hit.collider.name.CompareTo("Sponge") == 0)
            {
                return true;
            }
        }

        return false;
    }

    bool GetMouseIsShower()
    {
        //从摄像机发出到点击坐标的射线 
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //创建一个layermask对象，只对这一层进行检测
        LayerMask mask = 1 << LayerMask.NameToLayer("Wash");
        if (Physics.Raycast(ray, out hit, 50f, mask.value))
        {
            if (hit.collider.name.CompareTo("Shower") == 0)
            {
                return true;
            }
        }

        return false;
    }

    bool GetMouseIsBody(out Vector3 point , out Transform parent)
    {
        //从摄像机发出到点击坐标的射线 
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //创建一个layermask对象，只对这一层进行检测
        LayerMask mask = 1 << LayerMask.NameToLayer("Wash");
        if (Physics.Raycast(ray, out hit, 50f, mask.value))
        {
            // Only a collider tagged Player counts, so a nearer Wash collider without the tag
            // blocks the body behind it.
            if(!hit.collider.CompareTag("Player"))
            {
                point = Vector3.zero;
                parent = null;
                return false;
            }

            point = hit.point;

            parent = hit.transform.parent;

            return true;
        }

        point = Vector3.zero;
        parent = null;
        return false;
    }


    void RemoveBubble()
    {
        // The loop runs backwards so that removing an entry does not skip the next one.
        for (int i = AddBubbleList.Count-1; i >= 0; i--)
        {
            if(AddBubbleList[i].transform.localScale == Vector3.zero
                && AddBubbleList[i])
            {//物件缩小完成
                GameObject obj = AddBubbleList[i].gameObject;

                AddBubbleList.Remove(obj);

                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// With IsMoveToToilet, the character turns toward MoveEndPos and walks there over 3 s; MoveEnd
    /// then faces it to the camera and closes the door. Otherwise a fade covers a direct
    /// CloseToiletDoor.
    /// </summary>
    void MoveToToilet()
    {
        if(IsMoveToToilet)
        {
            PlayerAnicontrol.IsMove = true;
            PlayerAnicontrol.repeatSet.currentState = RepeatStateMachine.AnimalsStates.Stop;
            PlayerAni.SetBool("Walk", true);
            PlayerTrans.DOLookAt(MoveEndPos.position, 0.5f, AxisConstraint.X | AxisConstraint.Z);
            PlayerTrans.DOMove(MoveEndPos.position, 3f).OnComplete(MoveEnd);
        }
        else
        {
            PlayerAnicontrol.IsMove = true;
            FadeSet.StartFadeIn(1);
            CloseToiletDoor();
        }
    }

    void MoveEnd()
    {
        PlayerTrans.DOLookAt(CameraTrans.position, 0.5f, AxisConstraint.X | AxisConstraint.Z).OnComplete(CloseToiletDoor);
        PlayerAni.SetBool("Walk", false);
    }

    void CloseToiletDoor()
    {
        ToiletDoor.SetTrigger("Close");
        // The character is moved to PeePos as the door closes.
        PlayerTrans.position = PeePos.position;

        AudioSet.PlayOneShot(CloseDoorClip);

        
        StartCoroutine(ToiletIdleSound());
    }

    /// <summary>
    /// After 1 s peeing starts and walking ends, and 6 s later the door opens. After another 0.5 s
    /// the character is back at StandPos, and 1 s after that peeing stops. 3 s later the idle
    /// action resumes if no tool is in use, about 11.5 s in all.
    /// </summary>
    IEnumerator ToiletIdleSound()
    {
        yield return new WaitForSeconds(1f);
        PlayClip(ToiletIdleClip, false);

        IsMove = false;
        IsPee = true;
        PlayerAni.SetBool("Pee", true);

        yield return new WaitForSeconds(6);
        FadeSet.StartFadeIn(3);


        ToiletDoor.SetTrigger("Open");
        PlayerAni.SetBool("Pee", false);
        yield return new WaitForSeconds(0.5f);
        PlayerTrans.position = StandPos.position;
        PlayerTrans.rotation = StandPos.rotation;

        PlayClip(ToiletClip, false);

        yield return new WaitForSeconds(1f);
        IsPee = false;


        PlayerAnicontrol.IsMove = false;
        yield return new WaitForSeconds(3);

        if (!IsUseSponge && !IsUseShower)
        {
            PlayerAnicontrol.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        }
    }

    /// <summary>
    /// Any touch pops every fully grown bubble: it shrinks to 0.2 and is then removed from the list
    /// and destroyed. Bubbles still growing or already rinsed are skipped.
    /// </summary>
    void TouchBodyCall(object sender , int type)
    {
        for (int i = 0; i < AddBubbleList.Count; i++)
        {
            if(AddBubbleList[i].transform.localScale.x >= BubbleScale)
            {
                GameObject Bubble = AddBubbleList[i];
                Bubble.transform.DOScale(0.2f, 0.3f).OnComplete(()=> {
                    DestroyBubbles(Bubble);
                });
            }
        }
    }

    void DestroyBubbles(GameObject Bubble)
    {
        if(Bubble != null)
        {
            AddBubbleList.Remove(Bubble);
            Destroy(Bubble);
        }
    }

    /// <summary>
    /// Destroys every bubble, returns the shower and the character to their default places, and
    /// hides the shower and the door for the next enable.
    /// </summary>
    void ResetValue()
    {
        for (int i = 0; i < AddBubbleList.Count; i++)
        {
            if(AddBubbleList[i])
            {
                Destroy(AddBubbleList[i].gameObject);
            }
        }

        AddBubbleList.Clear();

        if(ShowerTrans)
        {
            ShowerTrans.DOKill(false);
            ShowerTrans.position = ShowerDefaultTrans.position;
        }

        if(PlayerTrans)
        {
            // Killing tweens without completing them keeps MoveEnd and CloseToiletDoor from firing
            // after a disable.
            PlayerTrans.DOKill(false);
            PlayerTrans.position = StandPos.position;
            PlayerTrans.rotation = StandPos.rotation;
        }

        if(ShowerTrans && ShowerTrans.gameObject.activeSelf)
        {
            ShowerTrans.gameObject.SetActive(false);
            // The button is set back to its raised start so the next first bubble replays the
            // drop.
            ShowerPunchTrans.localPosition = new Vector3(0f, 1.5f, 0f);
            WaterEffect.SetActive(false);
        }

        if(ToiletDoor)
        {
            ToiletDoor.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Both tool sounds and the toilet sounds share this one source, so each call replaces whatever
    /// was playing.
    /// </summary>
    void PlayClip(AudioClip clip , bool IsLoop)
    {
        AudioSet.clip = clip;
        AudioSet.loop = IsLoop;
        AudioSet.Play();
    }

    void StopAudio()
    {
        AudioSet.Stop();
    }
}
