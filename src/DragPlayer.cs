/*
 * Lets the user pick up a PuppetMaster ragdoll with a long press. After MaxTouchTime of holding
 * the mouse nearly still, a ray on the Puppet layer finds a muscle, unpins its BehaviourPuppet and
 * joins it to MoveTarget's ConfigurableJoint. While the button stays down, Update moves MoveTarget
 * toward the cursor within the limits. Releasing disconnects the joint and invokes GetUp a second
 * later, which drops mappingWeight and calls EndDrag. The grab and release paths share joint,
 * MJoin, otherPuppet and PlayerSet, all set at grab time.
 */
using UnityEngine;

using RootMotion.Dynamics;

public class DragPlayer : MonoBehaviour
{
    bool grabbed;
    Collider c;
    float TouchTime;
    Vector3 TouchBegin;

    public AudioClip CatSound;
    public AudioClip CatSound2;

    GameObject RayObj;

    public Transform MoveTarget;
    ConfigurableJoint joint;
    //touch
    Vector3 screenSpace;
    Vector3 offset;

    JointBreakBroadcaster MJoin;
    BehaviourPuppet otherPuppet;

    public bool IsOutDoor = true;//所点的位置是否在室外

    /// <summary>
    /// startZ and startY use 0 to mean not yet recorded. They are cleared on each grab and filled
    /// on the first frame above 2.5.
    /// </summary>
    float startZ;//起始位置
    float startY;//起始高度
    float addY;//高度差集

    PlayerIK PlayerSet;

    /// <summary>
    /// Seconds the button must be held before a grab is tried.
    /// </summary>
    public float MaxTouchTime = 0.5f;//按住滑鼠左鍵超過此時間才會檢測

    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public float MinZ;
    public float MaxZ;

    public Vector3 SetParticlePos;


    void Start()
    {
        joint = MoveTarget.GetComponent<ConfigurableJoint>();
    }


    void Update()
    {
        if (grabbed)
        {
            if (Input.GetMouseButton(0))
            {
                //track mouse position.
                var curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);

                //convert screen space to world space and offset by delta position. Multiply this by a value to get results.
                var curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
                // Above 2.5 the height is frozen and vertical cursor motion becomes depth: each
                // unit up shifts z by 4, toward lower z when IsOutDoor and higher z otherwise. For
                // example, startZ 234 with the cursor 0.25 above startY and IsOutDoor gives a
                // target z of 233.
                if (MoveTarget.position.y > 2.5f)
                {

                    if (startZ == 0)
                    {
                        startZ = MoveTarget.position.z;
                    }
                    if (startY == 0)
                    {
                        startY = MoveTarget.position.y;
                    }
                    addY = curPosition.y - startY;

                    curPosition.y = MoveTarget.position.y;
                    if (IsOutDoor)
                    {
                        curPosition.z = startZ - addY * 4;
                    }
                    else
                    {
                        curPosition.z = startZ + addY * 4;
                    }

                    curPosition = GetLimitPos(curPosition);
                    //change the position
                    MoveTarget.position = Vector3.Lerp(MoveTarget.position, curPosition, Time.deltaTime * 1);
                }
                else
                {

                    // Near the floor, pulling further down is ignored. If the target is already
                    // below 0.5, it is lifted back to 0.5.
                    if (MoveTarget.position.y < 0.8f && curPosition.y < MoveTarget.position.y)
                    {
                        if (MoveTarget.position.y < 0.5f)
                        {
                            curPosition = MoveTarget.position;
                            curPosition.y = 0.5f;
                            //change the position
                            curPosition = GetLimitPos(curPosition);
                            MoveTarget.position = Vector3.Lerp(MoveTarget.position, curPosition, Time.deltaTime * 2);
                        }

                    }
                    else
                    {
                        // In the lower band depth is kept, and only x and y follow the cursor, at
                        // twice the upper band's rate.
                        curPosition.z = MoveTarget.position.z;
                        curPosition = GetLimitPos(curPosition);
                        //change the position
                        MoveTarget.position = Vector3.Lerp(MoveTarget.position, curPosition, Time.deltaTime * 2);
 
                    }
                }

            }
            else
            {
                // On release the solver iterations drop from 20 back to 2 and the ragdoll is
                // freed. GetUp waits one second so the body can fall first.
                MJoin.puppetMaster.solverIterationCount = 2;
                joint.connectedBody = null;

                otherPuppet.canGetUp = true;
                grabbed = false;

                Invoke("GetUp", 1);
            }


            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            TouchBegin = Input.mousePosition;
            TouchTime = 0;

        }

        if (Input.GetMouseButtonUp(0))
        {
            grabbed = false;
        }

        if (Input.GetMouseButton(0))
        {

            TouchTime += Time.deltaTime;

            if (TouchTime < MaxTouchTime)
            {
                return;
            }
            // Moving more than 0.625% of the screen width from the press point (12 px at 1920)
            // restarts the hold timer, so only a still, long press grabs.
            float distnces = Vector2.Distance(Input.mousePosition, TouchBegin);
            float DragDis = 0.00625f * Screen.width;
            if (distnces > DragDis)
            {
                TouchTime = 0;
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, 1 << LayerMask.NameToLayer("Puppet")))
            {

                // A grab while GetUp is pending runs it at once, so the previous drag ends before
                // the new one begins.
                if (IsInvoking("GetUp"))
                {
                    CancelInvoke("GetUp");
                    GetUp();
                }
                RayObj = hit.collider.gameObject;
                MoveTarget.position = RayObj.transform.position;

                PlayerSet = RayObj.GetComponentInParent<PlayerIK>();


                // No grab is made while the SlipBodyEffect is showing, and the hold timer
                // restarts.
                if (PlayerSet.PlayerControl.SlipBodyEffect != null && PlayerSet.PlayerControl.SlipBodyEffect.activeSelf)
                {
                    TouchTime = 0f;
                    return;
                }
                PlayerSet.StartDrag();

                MuscleCollisionBroadcaster mMuscleC = RayObj.gameObject.GetComponent<MuscleCollisionBroadcaster>();
                // Every BehaviourPuppet found is unpinned and kept from getting up. otherPuppet
                // keeps the last one, and only that one is allowed to get up on release.
                foreach (BehaviourBase behaviour in mMuscleC.puppetMaster.behaviours)
                {
                    if (behaviour is BehaviourPuppet)
                    {
                        otherPuppet = behaviour as BehaviourPuppet;
                        otherPuppet.SetState(BehaviourPuppet.State.Unpinned);
                        otherPuppet.canGetUp = false;
                    }
                }
                joint.connectedBody = hit.rigidbody;
                joint.anchor = Vector3.zero;


                MJoin = RayObj.gameObject.GetComponent<JointBreakBroadcaster>();
                MJoin.puppetMaster.mappingWeight = 1f;
                MJoin.puppetMaster.solverIterationCount = 20;
                grabbed = true;

                // screenSpace keeps the grabbed point's screen depth, and offset keeps the gap to
                // the cursor, so the body does not jump to the cursor when dragging starts.
                screenSpace = Camera.main.WorldToScreenPoint(MoveTarget.position);
                offset = MoveTarget.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));

                startZ = 0;//重置起始位置

                startY = 0;//重置起始高度
            }
        }
    }


    void GetUp()
    {
        MJoin.puppetMaster.mappingWeight = 0f;
        PlayerSet.EndDrag();
    }

    /// <summary>
    /// Clamps x and z to the Min and Max fields, while y passes through unchanged.
    /// </summary>
    Vector3 GetLimitPos(Vector3 pos)
    {
        pos.z = pos.z < MinZ ? MinZ : pos.z;
        pos.z = pos.z > MaxZ ? MaxZ : pos.z;
        pos.x = pos.x < MinX ? MinX : pos.x;
        pos.x = pos.x > MaxX ? MaxX : pos.x;
        return pos;
    }
}
