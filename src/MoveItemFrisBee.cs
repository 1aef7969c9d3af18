/*
 * Runs the frisbee fetch: StartMove launches the frisbee and sends the player's NavMeshAgent after
 * it, and Update keeps re-targeting the agent until the player is close and the frisbee has come
 * down. Timed Invokes then swap the flying frisbee for the one in the mouth and send the player
 * back to PlayerPos. There the frisbee is dropped with gravity and ActionEnd calls
 * MoveItemDog.MoveItemEnd. IsMove pauses Update between these steps, and IsFrisBeeBack picks the
 * fetch or return branch.
 */
using UnityEngine;
using UnityEngine.AI;

public class MoveItemFrisBee : MonoBehaviour
{
    [Header("Player")]
    public Transform PlayerPos;
    public Transform Player;
    private PlayerAniController playerControl;
    private Animator PlayerAni;
    private NavMeshAgent PlayerAgent;

    [Header("FrisBee")]
    private FrisBeeMove FrisMoveSet;
    public Transform FrisBee;
    public GameObject MouthFrisBee;


    [Header("Audio")]
    public AudioClip DogAudio;
    public AudioClip DogAudio2;
    public AudioClip MoveStartAudio;
    // Start is called before the first frame update
    void Start()
    {
        playerControl = Player.GetComponent<PlayerAniController>();
        PlayerAni = Player.GetComponent<Animator>();
        PlayerAgent = Player.GetComponent<NavMeshAgent>();
        FrisMoveSet = FrisBee.GetComponent<FrisBeeMove>();
    }

    /// <summary>
    /// Last frisbee x,z the agent was sent to, with y = 0, so Update resets the destination only
    /// after the frisbee moves.
    /// </summary>
    private Vector3 SetPos;
    private bool IsMove;
    private bool IsFrisBeeBack;
    public void StartMove()
    {
        FrisBee.gameObject.SetActive(true);
        FrisMoveSet.StartMove();
        IsFrisBeeBack = false;
        IsMove = true;
        // A previous pick-up or return leaves the agent disabled, so it is re-enabled before
        // SetDestination.
        if(!PlayerAgent.enabled)
        {
            PlayerAgent.enabled = true;
        }
        PlayerAni.SetBool("Run", true);
        PlayerAgent.angularSpeed = 120;
        SetPos.Set(FrisBee.position.x, 0, FrisBee.position.z);
        PlayerAgent.SetDestination(FrisBee.position);
        playerControl.PlayAudio(MoveStartAudio, false, true);
        Invoke("DelayDogAudio", 0.5f);
    }

    private void DelayDogAudio()
    {
        playerControl.PlayAudio(DogAudio, false, true);
    }

    // Update is called once per frame
    void Update()
    {
        if(!IsMove)
        {
            return;
        }
        if (!IsFrisBeeBack)
        {
            if(SetPos.x != FrisBee.position.x
                || SetPos.z != FrisBee.position.z)
            {
                SetPos.Set(FrisBee.position.x, 0, FrisBee.position.z);
                PlayerAgent.SetDestination(SetPos);
            }
            Vector3 Pos = Player.position;
            // Height is copied from the destination so only horizontal distance counts; a squared
            // distance of 2 means within about 1.41 units.
            Pos.y = PlayerAgent.destination.y;
            if (Vector3.SqrMagnitude(Pos - PlayerAgent.destination) <= 2)
            {
                // The player keeps following until the frisbee is at y 0.5 or lower. Then Update
                // pauses, the frisbee moves to the mouth after 0.5 s, and the return starts after
                // 1 s.
                if(FrisBee.position.y <= 0.5f)
                {
                    PlayerAni.SetBool("Run", false);
                    PlayerAni.SetTrigger("Bows");
                    PlayerAgent.enabled = false;
                    IsMove = false;
                    Invoke("ShowMouseFris", 0.5f);
                    Invoke("DelayMove", 1);
                }
            }
        }
        else
        {
            Vector3 Pos = Player.position;
            Pos.y = PlayerAgent.destination.y;
            // The return uses a tighter squared distance of 0.1, about 0.32 units, then drops the
            // frisbee from the mouth position and ends one second later.
            if (Vector3.SqrMagnitude(Pos - PlayerAgent.destination) <= 0.1f)
            {
                PlayerAni.SetBool("Run", false);
                PlayerAni.SetTrigger("Bows");
                PlayerAgent.enabled = false;
                IsMove = false;
                MouthFrisBee.SetActive(false);
                FrisBee.gameObject.SetActive(true);
                FrisMoveSet.ShowWithGravity(MouthFrisBee.transform);
                Invoke("ActionEnd", 1);
            }
        }
    }

    private void ShowMouseFris()
    {
        FrisBee.gameObject.SetActive(false);
        MouthFrisBee.SetActive(true);
    }

    private void DelayMove()
    {
        // Setting IsFrisBeeBack switches Update to the return branch.
        IsFrisBeeBack = true;
        IsMove = true;
        PlayerAgent.enabled = true;
        PlayerAgent.angularSpeed = 120;
        PlayerAni.SetBool("Run", true);
        SetPos.Set(PlayerPos.position.x, 0, PlayerPos.position.z);
        PlayerAgent.SetDestination(SetPos);
    }

    private void ActionEnd()
    {
        IsMove = false;
        playerControl.PlayAudio(DogAudio2, false, false);
        FrisBee.gameObject.SetActive(false);
        gameObject.GetComponent<MoveItemDog>().MoveItemEnd();
    }

    public void Stop()
    {
        IsMove = false;
        PlayerAni.SetBool("Run", false);
        // Cancels any pending ShowMouseFris, DelayMove, ActionEnd or DelayDogAudio so none of them
        // runs after the stop.
        CancelInvoke();
        MouthFrisBee.SetActive(false);
        FrisBee.gameObject.SetActive(false);
        gameObject.GetComponent<MoveItemDog>().MoveItemEnd();
    }
}
