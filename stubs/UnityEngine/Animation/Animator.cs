// Stand-in for Unity's Animator: parameters, the current state and a small in-memory controller that the host or a test fills.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    // Plays the controller asset's part: states (name, tag, length, behaviours) and transitions between them.
    public class RuntimeAnimatorController : Object
    {
        internal class State
        {
            public string name, tag;
            public float length;
            public StateMachineBehaviour[] behaviours;
        }

        internal class Transition
        {
            public string from, to, parameter;
            public object value;
        }

        internal List<State> states = new List<State>();
        internal List<Transition> transitions = new List<Transition>();

        internal State Find(string name)
        {
            foreach (var s in states) if (s.name == name || "Base Layer." + s.name == name) return s;
            return null;
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }

    public struct AnimatorStateInfo
    {
        string name, tag;
        public float normalizedTime { get; }
        public float length { get; }

        internal AnimatorStateInfo(string name, string tag, float normalizedTime, float length)
        {
            this.name = name; this.tag = tag;
            this.normalizedTime = normalizedTime; this.length = length;
        }

        public int fullPathHash => name == null ? 0 : Animator.StringToHash("Base Layer." + name);
        public int shortNameHash => name == null ? 0 : Animator.StringToHash(name);
        public int tagHash => tag == null ? 0 : Animator.StringToHash(tag);
        public bool IsName(string name) => this.name != null && (name == this.name || name == "Base Layer." + this.name);
        public bool IsTag(string tag) => this.tag != null && tag == this.tag;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] HashSet<string> triggers = new HashSet<string>();
        [NonSerialized] Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        [NonSerialized] RuntimeAnimatorController.State current;
        [NonSerialized] float normalizedTime;
        [NonSerialized] bool initialized;

        public bool isInitialized => initialized;

        public static int StringToHash(string name) => (int)Crc32Hash.Compute(Encoding.UTF8.GetBytes(name));

        // ----- the controller asset's part (host and tests) -----
        public void AddState(string name, float length = 1f, string tag = null, params StateMachineBehaviour[] behaviours)
        {
            Controller().states.Add(new RuntimeAnimatorController.State { name = name, tag = tag, length = length, behaviours = behaviours });
            if (initialized && current == null) SetState(Controller().states[0]);
        }

        // from null is Any State; parameter null means on exit time; value null means a trigger, else a bool or int to match.
        public void AddTransition(string from, string to, string parameter = null, object value = null)
            => Controller().transitions.Add(new RuntimeAnimatorController.Transition { from = from, to = to, parameter = parameter, value = value });

        RuntimeAnimatorController Controller()
            => runtimeAnimatorController ?? (runtimeAnimatorController = new RuntimeAnimatorController { name = name });

        // ----- parameters -----
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1f : 0f;

        // ----- states -----
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            var state = Controller().Find(stateName);
            // An unknown name adds a new one-second state and plays it, unlike Unity, which logs a
            // warning that the state could not be found and leaves the current state as it was.
            if (state == null)
            {
                state = new RuntimeAnimatorController.State { name = stateName, length = 1f };
                Controller().states.Add(state);
            }
            SetState(state);
            this.normalizedTime = normalizedTime;
        }

        /// <summary>
        /// normalizedTransitionDuration is ignored and the switch is instant, unlike Unity, which
        /// blends from the old state over that share of its length.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTime = 0f)
            => Play(stateName, layer, normalizedTime);

        /// <summary>
        /// layerIndex is ignored, so every layer reads the one current state, whereas Unity keeps a
        /// state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => current == null ? default : new AnimatorStateInfo(current.name, current.tag, normalizedTime, current.length);

        // Transitions here are instant, so there is never a next state.
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;

        void SetState(RuntimeAnimatorController.State state)
        {
            var old = current;
            if (old != null)
                foreach (var b in old.behaviours ?? new StateMachineBehaviour[0]) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            current = state;
            normalizedTime = 0f;
            foreach (var b in state.behaviours ?? new StateMachineBehaviour[0])
            {
                if (current != state) return;
                b.OnStateMachineEnter(this, StringToHash("Base Layer." + state.name));
                b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
            }
        }

        void OnEnable()
        {
            initialized = true;
            if (current == null && runtimeAnimatorController != null && runtimeAnimatorController.states.Count > 0)
                SetState(runtimeAnimatorController.states[0]);
        }

        // Like Unity, a re-enabled Animator starts again from its default state.
        void OnDisable()
        {
            initialized = false;
            current = null;
        }

        // Any State transitions are checked first, then the current state's, in the order they were added.
        void Update()
        {
            if (current == null) return;
            normalizedTime += Time.deltaTime * speed / Mathf.Max(current.length, 1e-4f);
            for (int pass = 0; pass < 2; pass++)
                foreach (var t in runtimeAnimatorController.transitions)
                {
                    if (pass == 0 ? t.from != null : t.from != current.name) continue;
                    var target = runtimeAnimatorController.Find(t.to);
                    if (target == null || !Ready(t, target)) continue;
                    if (t.parameter != null && t.value == null) triggers.Remove(t.parameter);
                    SetState(target);
                    return;
                }
        }

        bool Ready(RuntimeAnimatorController.Transition t, RuntimeAnimatorController.State target)
        {
            if (t.parameter == null) return normalizedTime >= 1f;
            if (t.value == null) return triggers.Contains(t.parameter);
            if (t.from == null && target == current) return false;
            return t.value is bool b ? GetBool(t.parameter) == b : t.value is int i && GetInteger(t.parameter) == i;
        }
    }
}
