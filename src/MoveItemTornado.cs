/*
 * Runs the tornado action, a 40 second run in which clicks move a tornado onto the player.
 * StartMove places the tornado at TornadoPos and starts the countdown. Each frame, Update eases
 * the tornado toward the last point clicked or dragged on the MoveLand layer, sends a standing
 * player fleeing when it comes near, and wanders the player after 2 still seconds. A catch lifts
 * the player with DOTween and drops them at PlayerPos, while running out of time walks them back
 * to idle. Both paths reach EndAction, whose delayed ActionEnd calls MoveItemDog.MoveItemEnd.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class MoveItemTornado : MonoBehaviour
{
    [Header("Player")]
    public Transform Player;
    public Transform PlayerPos;
    private PlayerAniController playerControl;
    private Animator PlayerAni;
    private NavMeshAgent PlayerAgent;

    [Header("Tornado")]
    public Transform Tornado;
    public Vector3 TornadoPos;

    [Header("Audio")]
    public AudioClip DogAudio;
    public AudioClip DogAudio2;
    public AudioClip DogAudio3;
    private ParticleSystem ClickParticle;

    /// <summary>
    /// minX and maxX are recomputed from z before use, with half-width (maxZ - z) / 4.528 + 1.8:
    /// about 1.8 at z = -80 and 12.29 at z = -127.5.
    /// </summary>
    [Header("MoveArea")]
    public float minX;
    public float maxX;
    public float minZ = -127.5f;
    public float maxZ = -80;
    // Start is called before the first frame update
    void Start()
    {
        playerControl = Player.GetComponent<PlayerAniController>();
        PlayerAni = Player.GetComponent<Animator>();
        PlayerAgent = Player.GetComponent<NavMeshAgent>();
        if (ClickParticle == null)
        {
            GameObject go = GameObject.Find("ClickCircle");
            if (go != null)
            {
                ClickParticle = go.GetComponent<ParticleSystem>();
            }
        }
        MoveControl = GetComponent<MoveItemDog>();
    }

    /// <summary>
    /// Tornado target with y = 0; StartMove sets it to the tornado's own position, so it stays put
    /// until the first click.
    /// </summary>
    private Vector3 SetPos;
    private Vector3 SetPlayerPos;
    private Vector3 SetVec;
    private Vector3 MoveEnd;
    private bool IsMove;
    /// <summary>
    /// Set once the tornado catches the player and kept set through EndAction, so Update does
    /// nothing during the lift, landing and celebration.
    /// </summary>
    private bool IsMovePlayer;
    private bool IsBackIdle;
    /// <summary>
    /// True while the player walks to an agent destination; blocks new flee or wander targets.
    /// </summary>
    private bool IsPlayerMove;

    public void StartMove()
    {
        Tornado.localPosition = TornadoPos;
        Tornado.gameObject.SetActive(true);
        IsMove = true;
        IsBackIdle = false;
        IsMovePlayer = false;
        IsPlayerMove = false;
        AddTime = 0.0f;
        SetPos.Set(Tornado.position.x, 0, Tornado.position.z);
        PlayerAni.SetTrigger("Angry");
        Player.LookAt(Tornado.position);
        CurrentTime = MaxMoveTime;
        StartTime = Time.time;
        // Each tick recomputes the remaining time from the elapsed game time, so the 40 second
        // budget drains in about 40 seconds even though real tick rate is capped by the frame rate.
        InvokeRepeating("DecreaseTime", 0, 0.01f);
    }

    private MoveItemDog MoveControl;
    private float CurrentTime;
    private float MaxMoveTime = 40;
    private float StartTime;
    private void DecreaseTime()
    {
        CurrentTime = MaxMoveTime - (Time.time - StartTime);
        // For example, 10 s after the start CurrentTime is 30 and the bar shows 0.75; the repeat
        // is cancelled before the walk home.
        if(CurrentTime <= 0)
        {
            CancelInvoke("DecreaseTime");
            MoveControl.SetProgress(0);
            MoveToIdlePos();
        }
        else
        {
            float value = CurrentTime / MaxMoveTime;
            MoveControl.SetProgress(value);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!IsMove)
        {
            return;
        }
        // Frames with the pointer over UI are skipped whole, so the tornado halts while the
        // countdown keeps running.
        if (PlayerPrefsKey.IsMouseOverUI)
        {
            return;
        }
        if (IsMovePlayer)
        {
            return;
        }
        if (IsBackIdle)
        {
            Vector3 Pos = Player.position;
            Pos.y = PlayerAgent.destination.y;
            if (Vector3.SqrMagnitude(Pos - PlayerAgent.destination) <= 0.1f)
            {
                EndAction();
            }
            return;
        }
        if (!IsPlayerMove)
        {
            AddTime += Time.deltaTime;
            if (AddTime >= 2f)
            {
                RandomMove();
            }
        }
        // GetMouseButton is true on every held frame, so dragging keeps moving the target; with no
        // ClickCircle particle found, the target never changes.
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 800, 1 << LayerMask.NameToLayer("MoveLand")))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("MoveLand") && ClickParticle)
                {
                    ClickParticle.transform.position = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
                    ClickParticle.Play();
                    SetPos.Set(hit.point.x, 0, hit.point.z);
                }
            }
        }
        // Covers deltaTime times 0.3 of the remaining gap each frame, about 0.5% at 60 fps, and
        // stops adjusting under a squared distance of 0.1.
        if(Vector3.SqrMagnitude(Tornado.position - SetPos) >= 0.1f)
        {
            Tornado.position = Vector3.Lerp(Tornado.position, SetPos, Time.deltaTime*0.3f);
        }
        SetVec.Set(Player.position.x, 0, Player.position.z);
        float DisSqr = Vector3.SqrMagnitude(Tornado.position - SetVec);
        // Within squared 15, about 3.87 units, a standing player flees to a random point anywhere
        // in the area.
        if (!IsPlayerMove && DisSqr <= 15)
        {
            PlayerAgent.enabled = true;
            float RandomZ = Random.Range(minZ, maxZ);
            float currX = (maxZ - RandomZ) / 4.528f + 1.8f;
            minX = -currX;
            maxX = currX;
            float RandomX = Random.Range(minX, maxX);
            SetPlayerPos.Set(RandomX, 0, RandomZ);
            PlayerAgent.SetDestination(SetPlayerPos);
            IsPlayerMove = true;
            PlayerAni.SetBool("Run", true);
            AddTime = 0.0f;
        }
        // Squared 0.3 is about 0.55 units; the agent is switched off so DOTween can move the
        // transform straight up to y 50.
        if (DisSqr <= 0.3f)
        {
            IsMovePlayer = true;
            PlayerAni.SetBool("Run", false);
            PlayerAgent.enabled = false;
            MoveEnd.Set(Player.position.x, 50, Player.position.z);
            MovePlayer();
        }
        if (IsPlayerMove)
        {
            Vector3 Pos = Player.position;
            Pos.y = PlayerAgent.destination.y;
            if (Vector3.SqrMagnitude(Pos - PlayerAgent.destination) <= 0.1f)
            {
                PlayerAni.SetBool("Run", false);
                PlayerAni.SetTrigger("Angry");
                Player.LookAt(Tornado.position);
                PlayerAgent.enabled = false;
                IsPlayerMove = false;
                AddTime = 0.0f;
                playerControl.PlayAudio(DogAudio3, true, false);
            }
        }
    }
    [SerializeField]
    private float AddTime;
    private void RandomMove()
    {
        float X = Player.position.x;
        float Z = Player.position.z;
        // Wander target within 10 units of the player, with z clamped to minZ..maxZ and x to the
        // band for that z.
        float RandomX = Random.Range(X - 10, X + 10);
        float RandomZ = Random.Range(Z - 10, Z + 10);
        if (RandomZ < minZ)
        {
            RandomZ = minZ;
        }
        else if (RandomZ > maxZ)
        {
            RandomZ = maxZ;
        }
        float currX = (maxZ - RandomZ) / 4.528f + 1.8f;
        minX = -currX;
        maxX = currX;
        if (RandomX < minX)
        {
            RandomX = minX;
        }
        else if (RandomX > maxX)
        {
            RandomX = maxX;
        }
        PlayerAgent.enabled = true;
        SetPlayerPos.Set(RandomX, 0, RandomZ);
        PlayerAgent.SetDestination(SetPlayerPos);
        IsPlayerMove = true;
        PlayerAni.SetBool("Run", true);
        AddTime = 0.0f;
    }

    private void MovePlayer()
    {
        // Stopping the countdown first keeps the timeout path from starting during the lift.
        CancelInvoke("DecreaseTime");
        MoveControl.HideProgress();
        Player.DOMove(MoveEnd, 0.5f)
             .SetEase(Ease.InCubic)
             .OnComplete(OnMoveEnd);
    }

    private void OnMoveEnd()
    {
        Tornado.gameObject.SetActive(false);
        // The player reappears 100 units above PlayerPos, waits 2 s, descends in 0.5 s and then
        // calls EndAction; rotation is restored at once.
        MoveEnd.Set(PlayerPos.position.x, 100, PlayerPos.position.z);
        Player.position = MoveEnd;
        Player.DOMove(PlayerPos.position, 0.5f)
            .SetDelay(2)
           .OnComplete(EndAction);
        Player.localRotation = PlayerPos.localRotation;
    }

    private void MoveToIdlePos()
    {
        // Timeout path: hides the tornado and sets IsBackIdle, so Update only waits for arrival
        // before EndAction.
        Tornado.gameObject.SetActive(false);
        CancelInvoke("DecreaseTime");
        MoveControl.HideProgress();
        PlayerAni.SetBool("Run", true);
        PlayerAgent.enabled = true;
        PlayerAgent.SetDestination(playerControl.PlayerPos.position);
        IsBackIdle = true;
    }

    private void EndAction()
    {
        IsBackIdle = false;
        // Both the catch and timeout paths end here; ActionEnd follows after 3 s.
        IsMovePlayer = true;
        PlayerAgent.enabled = false;
        PlayerAni.SetBool("Run", false);
        playerControl.PlayAudio(DogAudio, true, false);
        PlayerAni.SetTrigger("Happy");
        Invoke("ActionEnd", 3);
    }

    private void ActionEnd()
    {
        IsMove = false;
        IsBackIdle = false;
        Tornado.gameObject.SetActive(false);
        PlayerAni.SetBool("Run", false);
        PlayerAgent.enabled = false;
        // Clears any repeating or delayed call left from the run before reporting the end.
        CancelInvoke();
        Player.localRotation = PlayerPos.localRotation;
        MoveControl.MoveItemEnd();
    }

    public void Stop()
    {
        IsMove = false;
        PlayerAni.SetBool("Run", false);
        // DOKill stops the lift or landing tween without completing it, so its OnComplete callback
        // does not run after the stop.
        Player.DOKill();
        Player.localRotation = PlayerPos.localRotation;
        CancelInvoke();
        Tornado.DOKill();
        Tornado.gameObject.SetActive(false);
        PlayerAgent.enabled = false;
        MoveControl.MoveItemEnd();
    }
}
