/*
 * Runs the lighting action, where lightning strikes around the player while a progress countdown
 * runs. Each trigger from MoveItemDog calls StartMove, which strikes if at least 1 second has
 * passed since the last strike. It starts the countdown only when none is running, so repeats add
 * strikes without resetting the timer. A strike spawns a bolt and, one second later, a ground
 * effect that either hits the player, sending them home after 3 seconds, or makes them run off.
 * Update wanders a standing player every 5 seconds and, once IsBackIdle is set, waits for arrival
 * before EndAction and ActionEnd report back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class MoveItemLighting : MonoBehaviour
{
    [Header("Player")]
    public Transform PlayerPos;
    public Transform Player;
    private PlayerAniController playerControl;
    private Animator PlayerAni;
    private NavMeshAgent PlayerAgent;

    [Header("Lighting")]
    public GameObject Lighting;
    public GameObject LightingEffect;

    [Header("MoveArea")]
    public float minX;
    public float maxX;
    public float minZ = -127.5f;
    public float maxZ = -80;

    [Header("Audio")]
    public AudioClip DogAudio;
    public AudioClip DogAudio2;
    public AudioClip LightingAudio;
    public AudioClip LightingAudio1;
    public AudioClip LightingAudio2;
    public Transform EffectParent;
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

    private Vector3 SetPos;
    private Vector3 SetPlayerPos;
    private Vector3 SetLightPos;
    /// <summary>
    /// Public because MoveItemDog reads it to tell a repeat trigger from a first one.
    /// </summary>
    public bool IsMove;
    private bool IsPlayerMove;
    private bool IsBackIdle;

    /// <summary>
    /// Seconds the player has stood still; Update picks a random wander target at 5, and every move
    /// resets it.
    /// </summary>
    [SerializeField]
    private float AddTime;
    /// <summary>
    /// Seconds since the last strike. A strike needs at least 1; the value starts at 2 and is reset
    /// to 2 at the end, so a run's first trigger strikes at once.
    /// </summary>
    private float CdTime = 2.0f;
    public void StartMove()
    {
        IsMove = true;
        IsBackIdle = false;
        // Cleared before RandomLighting reads it, so a new run counts from zero.
        if (!IsInvoking("DecreaseTime")) ClickNumber = 0;
        if(CdTime >=1.0f)
        {
            CdTime = 0.0f;
            RandomLighting();
        }
        // Only the first trigger of a run starts the countdown; repeats just add to ClickNumber.
        if(!IsInvoking("DecreaseTime"))
        {
            CurrentTime = MaxMoveTime;
            InvokeRepeating("DecreaseTime", 0, 0.02f);
            ClickNumber = 0;
        }
        ClickNumber++;
    }

    private MoveItemDog MoveControl;
    private float CurrentTime;
    private float MaxMoveTime = 10;
    private float ProgressValue = 1.0f;
    private void DecreaseTime()
    {
        // Subtracts 0.01 per call on a 0.02 s repeat, so the budget of 10 takes 1000 calls, about
        // 20 seconds; for example, CurrentTime 5 shows a half-full bar.
        CurrentTime -= 0.01f;
        if (CurrentTime <= 0)
        {
            MoveControl.SetProgress(0);
            MoveToIdlePos();
            CancelInvoke("DecreaseTime");
        }
        else
        {
            ProgressValue = CurrentTime / MaxMoveTime;
            MoveControl.SetProgress(ProgressValue);
        }
    }
    private ParticleSystem ClickParticle;
    private int ClickNumber;
    private void RandomLighting()
    {
        float X = Player.position.x;
        float Z = Player.position.z;
        // ClickNumber is incremented after the strike. From the sixth trigger of a run, a third of
        // strikes land right on the player, since Random.Range(0, 3) gives 0, 1 or 2. The rest
        // pick a point within 10 units.
        if (ClickNumber >= 5 && Random.Range(0, 3) == 1)
        {
            SetPos.Set(X, 6.0f, Z);
        }
        else
        {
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
            // The allowed x half-width grows as z moves away from maxZ: z = -80 gives 1.8, and z =
            // -127.5 gives about 12.29. minX and maxX are overwritten here, replacing any
            // inspector values.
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
            SetPos.Set(RandomX, 6.0f, RandomZ);
        }
        // The bolt appears 6 units up; SpawnEffect puts the ground effect at the same x,z one
        // second later.
        GameObject go = Instantiate(Lighting, SetPos, Quaternion.identity);
        go.transform.SetParent(EffectParent);
        go.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
        playerControl.PlayAudio(LightingAudio1, true, false);
        Invoke("SpawnEffect", 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsMove)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0) && PlayerPrefsKey.IsMouseOverUI)
        {
            return;
        }
        // While heading back, only arrival is checked, so no wandering or cooldown happens.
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
        CdTime += Time.deltaTime;
        if (!IsPlayerMove)
        {
            AddTime += Time.deltaTime;
            if (AddTime >= 5f)
            {
                RandomMove();
            }
        }
        if (IsPlayerMove)
        {
            Vector3 Pos = Player.position;
            Pos.y = PlayerAgent.destination.y;
            // Squared 0.2 is about 0.45 units; on arrival the player faces the last strike point
            // and the idle timer restarts.
            if (Vector3.SqrMagnitude(Pos - PlayerAgent.destination) <= 0.2f)
            {
                PlayerAni.SetBool("Run", false);
                PlayerAni.SetTrigger("Angry");
                PlayerAgent.enabled = false;
                Player.LookAt(SetLightPos);
                IsPlayerMove = false;
                AddTime = 0.0f;
            }
        }
    }

    private void SpawnEffect()
    {
        SetPos.y = 0.1f;
        GameObject go = Instantiate(LightingEffect, SetPos, Quaternion.identity);
        go.transform.SetParent(EffectParent);
        go.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Stored at the player's height so the later LookAt turns the player only horizontally.
        SetLightPos.Set(SetPos.x, Player.position.y, SetPos.z);
        playerControl.PlayAudio(LightingAudio2, true, false);
        Vector3 Pos = Player.position;
        Pos.y = SetPos.y;
        // A strike within 1 unit horizontally hits the player, hides Item5_1 and sends them home
        // after 3 s. A miss while the player stands makes them jump and run to a random point
        // anywhere in the area.
        if (Vector3.SqrMagnitude(Pos - SetPos) <= 1)
        {
            PlayerAni.SetTrigger("Head");
            playerControl.PlayAudio(DogAudio, true, false);
            MoveControl.HideSpecialButton("Item5_1");
            Invoke("MoveToIdlePos", 3);
        }
        else if(!IsPlayerMove)
        {
            PlayerAni.SetTrigger("Jump");
            float RandomZ = Random.Range(minZ, maxZ);
            float currX = (maxZ - RandomZ) / 4.528f + 1.8f;
            minX = -currX;
            maxX = currX;
            float RandomX = Random.Range(minX,maxX);
            PlayerAgent.enabled = true;
            SetPlayerPos.Set(RandomX, Player.position.y, RandomZ);
            PlayerAgent.SetDestination(SetPlayerPos);
            IsPlayerMove = true;
            PlayerAni.SetBool("Run", true);
            AddTime = 0.0f;
        }
    }

    private void RandomMove()
    {
        // Like a strike target but within 6 units of the player, with the same z clamp and x band.
        float X = Player.position.x;
        float Z = Player.position.z;
        float RandomX = Random.Range(X - 6, X + 6);
        float RandomZ = Random.Range(Z - 6, Z + 6);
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
        SetPlayerPos.Set(RandomX, Player.position.y, RandomZ);
        PlayerAgent.SetDestination(SetPlayerPos);
        IsPlayerMove = true;
        PlayerAni.SetBool("Run", true);
        AddTime = 0.0f;
    }

    private void MoveToIdlePos()
    {
        // Stops the countdown and sets IsBackIdle, so Update only waits for the player to reach
        // the idle position before EndAction.
        CancelInvoke("DecreaseTime");
        MoveControl.HideProgress();
        MoveControl.HideSpecialButton("Item5_1");
        PlayerAni.SetBool("Run", true);
        PlayerAgent.enabled = true;
        PlayerAgent.SetDestination(playerControl.PlayerPos.position);
        IsBackIdle = true;
    }

    private void EndAction()
    {
        IsBackIdle = false;
        IsMove = false;
        IsPlayerMove = false;
        // Clears the countdown and any pending SpawnEffect or MoveToIdlePos; ActionEnd is
        // scheduled after this so it is not cancelled.
        CancelInvoke();
        PlayerAgent.enabled = false;
        PlayerAni.SetBool("Run", false);
        playerControl.PlayAudio(DogAudio, true, false);
        playerControl.ResetPlayerIdlePos();
        PlayerAni.SetTrigger("Happy");
        Invoke("ActionEnd", 2);
    }

    private void ActionEnd()
    {
        CdTime = 2.0f;
        PlayerAgent.enabled = false;
        PlayerAni.SetBool("Run", false);
        MoveControl.MoveItemEnd();
    }

    public void Stop()
    {
        IsMove = false;
        CdTime = 2.0f;
        PlayerAgent.enabled = false;
        PlayerAni.SetBool("Run", false);
        CancelInvoke();
        MoveControl.MoveItemEnd();
    }

    /// <summary>
    /// Steps from toward to by amount without passing it: Approach(1, 2, 0.3) gives 1.3,
    /// Approach(1, 1.2, 0.3) gives 1.2, and equal inputs return to.
    /// </summary>
    public float Approach(float from, float to, float amount)
    {
        if (from < to)
        {
            from += amount;
            if (from > to)
                return to;
        }
        else
        {
            from -= amount;
            if (from < to)
                return to;
        }
        return from;
    }
}
