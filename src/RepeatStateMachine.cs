/*
 * Records what the user says into the microphone clip and plays it back, driven by a state machine
 * that binds its handlers by reflection. Assigning currentState runs the old state's exit method,
 * binds methods named like Listen_EnterState, Listen_StateUpdate and Listen_ExitState, then runs
 * the new enter method; Update calls the bound StateUpdate each frame. Idle keeps a looping
 * recording and watches recent loudness. Listen tracks the spoken span until quiet lasts long
 * enough, and Speak moves that span to the clip start and plays it before returning to Idle. While
 * PlayerAni's audio plays, PlayAction waits until it can speak again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

public class RepeatStateMachine : MonoBehaviour
{
    public enum AnimalsStates
    {
        Idle,
        Listen,
        Speak,
        PlayAction,
        Stop
    }

    public class State
    {
        public Enum currentState;

        public Action DoStateUpdate = DoNothing;
        public Action enterState = DoNothing;
        public Action exitState = DoNothing;
    }

    [HideInInspector]
    public Enum lastState;

    /// <summary>
    /// Until currentState is first assigned, every delegate here is DoNothing and
    /// state.currentState is null, so Update has no effect.
    /// </summary>
    public State state = new State();
    /// <summary>
    /// Keyed by state value and then by method root such as "StateUpdate", so reflection runs at
    /// most once per pair; a missing method is cached as the default.
    /// </summary>
    private Dictionary<Enum, Dictionary<string, Delegate>> _cache = new Dictionary<Enum, Dictionary<string, Delegate>>();

    /// <summary>
    /// Floor for the Idle threshold; Idle_EnterState sets it to 0.15 and CalAvgVolJudge may lower
    /// it to 0.08.
    /// </summary>
    public float _RecStaThre = 0.08f;
    public float _RecCurrent = 0f;
    /// <summary>
    /// At the defaults the microphone clip holds 10000 × 15 = 150000 samples, which is the length
    /// the recorded span wraps around.
    /// </summary>
    public int _Mic_Rec_Freq = 10000;
    public int _Mic_Max_Rec_Sec = 15;
    private float _Had_Rec_Secs = 0;
    private float _Had_Ply_Secs = 0;
    private float _AvgVol = 0f;
    public float _AvgVol_Duration = 1f;
    /// <summary>
    /// Seconds of continuous quiet that end Listen; _AvgVol_Duration is the countdown that is reset
    /// to this value.
    /// </summary>
    public float _AvgVol_DurationStart = 0.8f;

    public AudioSource AudioSouceSet;

    public UILabel statelbl;

    private PlayerAniController PlayerAni;
    private float StartTime;

    protected float timeEnteredState;

    /// <summary>
    /// Sample positions in the microphone clip that bound the speech; the span may wrap past the
    /// clip end back to 0.
    /// </summary>
    int m_rec_start_pos = 0;
    int m_rec_end_pos = 0;

    float[] m_dataForJudge = new float[1024];
    float[] m_dataForCalAvgVol = new float[256];

    void Start()
    {
        if (AudioSouceSet == null)
        {
            AudioSouceSet = GetComponent<AudioSource>();
        }

        PlayerAni = FindObjectOfType<PlayerAniController>();
        StartTime = Time.time;
    }

    void Update()
    {
        StateUpdate();
    }

    public Enum currentState
    {
        get { return state.currentState; }
        set
        {
            // Assigning the current state again is ignored, so its enter method does not run
            // twice.
            if (object.Equals(state.currentState, value))
            {
                return;
            }
            ChangingState();
            state.currentState = value;
            ConfigureCurrentState();
        }
    }

    void ChangingState()
    {
        lastState = state.currentState;

        timeEnteredState = Time.time;
    }

    void ConfigureCurrentState()
    {
        // The delegates still belong to the previous state at this point, so this runs its exit
        // method before they are rebound.
        if (state.exitState != null)
            state.exitState();

        state.DoStateUpdate = ConfigureDelegate<Action>("StateUpdate", DoNothing);
        state.enterState = ConfigureDelegate<Action>("EnterState", DoNothing);
        state.exitState = ConfigureDelegate<Action>("ExitState", DoNothing);

        if (statelbl != null)
        {
            statelbl.text = state.currentState.ToString();
        }

        if (state.enterState != null)
        {
            state.enterState();
        }
    }

    /// <summary>
    /// Example: in Listen with methodRoot "EnterState", it looks for Listen_EnterState among public
    /// and non-public instance methods; if there is none, Default is stored and returned.
    /// </summary>
    T ConfigureDelegate<T>(string methodRoot, T Default) where T : class
    {
        Dictionary<string, Delegate> lookup;

        if (!_cache.TryGetValue(state.currentState, out lookup))
        {
            _cache[state.currentState] = lookup = new Dictionary<string, Delegate>();
        }

        Delegate del;

        if (!lookup.TryGetValue(methodRoot, out del))
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod;

            // build a method name to lookup
            var methodName = this.state.currentState + "_" + methodRoot;

            MethodInfo methodInfo = GetType().GetMethod(methodName, flags);
            if (methodInfo != null)
            {
                del = Delegate.CreateDelegate(typeof(T), this, methodInfo);
            }
            else
            {
                del = Default as Delegate;
            }
            lookup[methodRoot] = del;
        }

        return del as T;
    }

    void StateUpdate()
    {
        state.DoStateUpdate();
    }

    static void DoNothing() { }

    /// <summary>
    /// Returns the threshold that Idle compares against and stores it in _RecCurrent. It takes the
    /// largest absolute sample of the last 1024. With IsListen false, the newest 500 samples are
    /// skipped. A read with 1000 or fewer valid samples gives 0. The result is floored at the
    /// previous _RecCurrent when IsListen is true, or at _RecStaThre when it is false.
    /// </summary>
    float CalAvgVolJudge(bool IsListen = true)
    {
        int sampleCount = m_dataForJudge.Length;
        // Reads the latest 1024 samples before the microphone position. Near the start of the clip
        // fewer are valid: at position 600, sampleCount is 600 and the read starts at 0.
        int readStart = Microphone.GetPosition(null) - m_dataForJudge.Length;
        if (readStart < 0)
        {
            sampleCount += readStart;
            readStart = 0;
        }
        if (Microphone.devices.Length > 0)
        {
            AudioSouceSet.clip.GetData(m_dataForJudge, readStart);
        }

        float peak = 0f;
        if (IsListen == true)
        {
            if (sampleCount > 1000)
            {
                peak = 0;
                for (int i = 0; i < sampleCount; i++)
                {
                    if (peak < Mathf.Abs(m_dataForJudge[i]))
                    {
                        peak = Mathf.Abs(m_dataForJudge[i]);
                    }
                }
            }
        }
        else
        {
            if (sampleCount > 1000)
            {
                peak = 0;
                for (int i = 0; i < sampleCount - 500; i++)
                {
                    if (peak < Mathf.Abs(m_dataForJudge[i]))
                    {
                        peak = Mathf.Abs(m_dataForJudge[i]);
                    }
                }
            }
        }


        //初始默认为上面0.08f
        if (IsListen == true)
        {
            if (peak < _RecCurrent)
            {
                peak = _RecCurrent;
            }
        }
        else
        {
            // Once per second the floor adapts to the last recent peak: at or below 0.08 it
            // becomes 0.08, up to 0.15 it becomes 0.15, and above that it keeps its value.
            if (Time.time - StartTime >= 1f)
            {
                //重置时间,以便于下一次时间计算
                StartTime = Time.time;
                //判断平均音量是否小于0.08
                if (_AvgVol <= 0.08f)
                {
                    _RecStaThre = 0.08f;
                }
                else if (_AvgVol <= 0.15f)
                {
                    _RecStaThre = 0.15f;
                }
            }
            if (peak <= _RecStaThre)
            {
                peak = _RecStaThre;
            }
        }
        _RecCurrent = peak;
        return _RecCurrent;
    }

    /// <summary>
    /// Stores in _AvgVol the largest absolute value among the latest 256 microphone samples. This
    /// is a peak, not a mean, and it stays 0 when 100 or fewer samples are valid.
    /// </summary>
    float CalAvgVol()
    {
        int sampleCount = m_dataForCalAvgVol.Length;
        int readStart = Microphone.GetPosition(null) - m_dataForCalAvgVol.Length;
        if (readStart < 0)
        {
            sampleCount += readStart;
            readStart = 0;
        }
        if (Microphone.devices.Length > 0)
        {
            AudioSouceSet.clip.GetData(m_dataForCalAvgVol, readStart);
        }

        float peak = 0f;
        if (sampleCount > 100)
        {
            for (int i = 0; i < sampleCount; i++)
            {
                if (peak < Mathf.Abs(m_dataForCalAvgVol[i]))
                {
                    peak = Mathf.Abs(m_dataForCalAvgVol[i]);
                }
            }
        }
        _AvgVol = peak;
        return _AvgVol;
    }

    //-------------------------------------Idle
    void Idle_EnterState()
    {
        // Resets the judge timer and floor, clears the animator flags, discards the old clip and
        // starts a looping recording so that Idle can watch the input continuously.
        StartTime = Time.time;
        _RecStaThre = 0.15f;

        if (PlayerAni)
        {
            PlayerAni.SetListenState(false);
            PlayerAni.SetSpeakState(false);
        }

        _AvgVol = 0f;
        AudioSouceSet.Stop();
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);
        }
        try
        {
            DestroyImmediate(AudioSouceSet.clip);
        }
        catch
        {
        }

        if (Microphone.devices.Length > 0)
        {
            AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
        }
    }

    void Idle_StateUpdate()
    {
        // The threshold adapts using the previous frame's _AvgVol; CalAvgVol then refreshes
        // _AvgVol for the comparison below. Example: with a threshold of 0.08, a recent peak of
        // 0.14 exceeds 0.13, so Listen starts.
        CalAvgVolJudge(false);
        CalAvgVol();

        // The position is updated every frame so that Listen_EnterState knows where the loud sound
        // began.
        m_rec_start_pos = Microphone.GetPosition(null);
        if (_AvgVol > _RecCurrent + 0.05f)
        {
            currentState = AnimalsStates.Listen;
        }
    }
    void Idle_ExitState() { }
    //-------------------------------------Idle

    //-------------------------------------Listen
    void Listen_EnterState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetListenState(true);
        }
        _Had_Rec_Secs = 0f;
        _AvgVol = 0f;
        _AvgVol_Duration = _AvgVol_DurationStart;
        AudioSouceSet.Stop();
        if (!Microphone.IsRecording(null))
        {
            // If no recording is running, a fresh non-looping clip is recorded from sample 0.
            AudioSouceSet.clip = Microphone.Start(null, false, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
            m_rec_start_pos = 0;
            m_rec_end_pos = 0;
        }
        else
        {
            // While the looping recording still runs, the span starts half a second (_Mic_Rec_Freq
            // / 2 samples) before the trigger position, and that half second is credited to
            // _Had_Rec_Secs.
            m_rec_end_pos = m_rec_start_pos;
            m_rec_start_pos = Microphone.GetPosition(null) - _Mic_Rec_Freq / 2;
            _Had_Rec_Secs = 0.5f;
        }
        // A negative start wraps to the clip end. Example: position 3000 gives 3000 - 5000 =
        // -2000, which becomes 150000 - 2000 = 148000.
        if (m_rec_start_pos < 0)
        {
            m_rec_start_pos = AudioSouceSet.clip.samples + m_rec_start_pos;
        }
    }

    void Listen_StateUpdate()
    {
        if (PlayerAni != null)
        {
            // While another source is playing, the recording is discarded, a looping one is
            // restarted, and PlayAction waits for the other source to finish.
            if (PlayerAni.AudioSet.isPlaying == true)
            {
                _AvgVol = 0f;
                AudioSouceSet.Stop();
                if (Microphone.IsRecording(null))
                {
                    Microphone.End(null);
                }
                try
                {
                    DestroyImmediate(AudioSouceSet.clip);
                }
                catch
                {
                }

                if (Microphone.devices.Length > 0)
                {
                    AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
                }
                currentState = AnimalsStates.PlayAction;
                return;
            }
        }
        CalAvgVol();
        m_rec_end_pos = Microphone.GetPosition(null);
        _Had_Rec_Secs += Time.deltaTime;
        // Listen never calls CalAvgVolJudge, so the threshold stays at Idle's last value. Loud
        // frames restart the quiet countdown and quiet frames run it down, so Listen ends after
        // 0.8 seconds of continuous quiet at the default.
        if (_AvgVol >= _RecCurrent + 0.05f)
        {
            _AvgVol_Duration = _AvgVol_DurationStart;
        }
        else
        {
            _AvgVol_Duration -= Time.deltaTime;
        }
        // Listen also ends 0.6 seconds before the recording would reach the clip length, which is
        // 14.4 seconds at the defaults.
        if (_AvgVol_Duration <= 0f || _Had_Rec_Secs + 0.6f >= _Mic_Max_Rec_Sec)
        {
            currentState = AnimalsStates.Speak;
        }
    }

    void Listen_ExitState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetListenState(false);
        }
    }
    //-------------------------------------Listen

    //-------------------------------------Speak
    void Speak_EnterState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetSpeakState(true);
        }
        _AvgVol = 0f;
        _Had_Ply_Secs = 0;

        AudioSouceSet.Stop();
        AudioSouceSet.loop = false;
        AudioSouceSet.mute = false;
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);

            // The possibly wrapped span is unrolled into one block at the clip start, so playback
            // from 0 begins with the captured speech. Example: a clip of 150000 samples with start
            // 148000 and end 12000 gives recordedCount 14000, firstCount 2000 from the clip end
            // and secondCount 12000 from its start.
            int recordedCount = (m_rec_end_pos - m_rec_start_pos);
            if (recordedCount < 0) recordedCount += AudioSouceSet.clip.samples;
            int samplesToEnd = AudioSouceSet.clip.samples - m_rec_start_pos;
            int firstCount = (recordedCount > samplesToEnd) ? samplesToEnd : recordedCount;
            int secondCount = recordedCount - firstCount;

            float[] dataList = new float[recordedCount];
            float[] dataList2 = new float[firstCount];

            // first part
            AudioSouceSet.clip.GetData(dataList2, m_rec_start_pos);
            dataList2.CopyTo(dataList, 0);

            // second part
            if (secondCount != 0)
            {
                float[] dataList3 = new float[secondCount];
                AudioSouceSet.clip.GetData(dataList3, 0);
                dataList3.CopyTo(dataList, dataList2.Length);
            }
            AudioSouceSet.clip.SetData(dataList, 0);
        }
        // If the microphone was not recording, the clip plays as it stands.
        AudioSouceSet.Play();
    }

    void Speak_StateUpdate()
    {
        if (PlayerAni != null)
        {
            if (PlayerAni.AudioSet.isPlaying == true)
            {
                _AvgVol = 0f;
                AudioSouceSet.Stop();
                if (Microphone.IsRecording(null))
                {
                    Microphone.End(null);
                }
                try
                {
                    DestroyImmediate(AudioSouceSet.clip);
                }
                catch
                {
                }

                if (Microphone.devices.Length > 0)
                {
                    AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
                }
                currentState = AnimalsStates.PlayAction;
                return;
            }
        }
        AudioSouceSet.GetOutputData(m_dataForCalAvgVol, 0);

        // Playback ends a third of the quiet countdown early, cutting into the quiet tail that
        // ended Listen. Example: 3.2 recorded seconds with the 0.8 default end at about 2.93
        // seconds.
        _Had_Ply_Secs = AudioSouceSet.time;
        if (_Had_Ply_Secs >= _Had_Rec_Secs - _AvgVol_DurationStart / 3f)
        {
            currentState = AnimalsStates.Idle;
        }
    }

    void Speak_ExitState()
    {
        if (PlayerAni)
        {
            PlayerAni.SetSpeakState(false);
        }
        _AvgVol = 0f;
    }
    //-------------------------------------Speak

    //-------------------------------------PlayAction
    void PlayAction_EnterState()
    {
        // Stops playback and clears both animator flags. The update returns to Idle, which
        // restarts the microphone, once PlayerAni reports that it can speak.
        if (PlayerAni)
        {
            PlayerAni.SetSpeakState(false);
            PlayerAni.SetListenState(false);
        }

        AudioSouceSet.Stop();

    }

    void PlayAction_StateUpdate()
    {
        if (PlayerAni)
        {
            if (PlayerAni.IsCanSpeak())
            {
                currentState = AnimalsStates.Idle;
            }
        }
    }

    void PlayAction_ExitState() { }
    //-------------------------------------PlayAction

    //-------------------------------------Stop
    void Stop_EnterState()
    {
        // Leaves a fresh looping recording running. Stop has no update method, so the machine
        // stays here until currentState is assigned again.
        _AvgVol = 0f;
        AudioSouceSet.Stop();
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);
        }
        try
        {
            DestroyImmediate(AudioSouceSet.clip);
        }
        catch
        {
        }

        if (Microphone.devices.Length > 0)
        {
            AudioSouceSet.clip = Microphone.Start(null, true, _Mic_Max_Rec_Sec, _Mic_Rec_Freq);
        }
    }
    //-------------------------------------Stop
}
