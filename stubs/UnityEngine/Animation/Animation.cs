// Stand-in for Unity's legacy Animation component and AnimationClip: named states that play for their clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // Read-only in Unity; settable here because the host plays the imported asset's part.
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled;
        public float speed = 1f;
        public float time;
        public float length => clip.length;
        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        AnimationClip[] clips = new AnimationClip[0];
        string[] clipNames = new string[0];
        [NonSerialized] List<AnimationState> states;

        public AnimationState this[string name] => States().Find(s => s.name == name);
        public bool isPlaying => States().Exists(s => s.enabled);
        public bool IsPlaying(string name) => this[name]?.enabled == true;

        public void AddClip(AnimationClip clip, string newName)
        {
            Array.Resize(ref clips, clips.Length + 1); clips[clips.Length - 1] = clip;
            Array.Resize(ref clipNames, clipNames.Length + 1); clipNames[clipNames.Length - 1] = newName;
            states?.Add(new AnimationState { clip = clip, name = newName });
        }

        List<AnimationState> States()
        {
            if (states != null) return states;
            states = new List<AnimationState>();
            for (int i = 0; i < clips.Length; i++) states.Add(new AnimationState { clip = clips[i], name = clipNames[i] });
            if (clip != null && !states.Exists(s => s.clip == clip)) states.Add(new AnimationState { clip = clip, name = clip.name });
            return states;
        }

        public bool Play() => clip != null && Play(States().Find(s => s.clip == clip).name);

        // Stops the other states; a state already playing goes on, one starting with negative speed starts from its end.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) return false;
            foreach (var s in States()) if (s != state) { s.enabled = false; s.time = 0f; }
            if (!state.enabled) { state.enabled = true; state.time = state.speed < 0 ? state.length : 0f; }
            return true;
        }

        public void Stop()
        {
            foreach (var s in States()) { s.enabled = false; s.time = 0f; }
        }

        void OnEnable()
        {
            if (playAutomatically) Play();
        }

        void Update()
        {
            foreach (var s in States())
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                // A state that runs past either end is stopped and rewound to 0; there is no
                // wrapMode here, so a clip never loops, unlike Unity, where a Loop or PingPong
                // wrap mode keeps it playing.
                if (s.time > s.length || s.time < 0f) { s.enabled = false; s.time = 0f; }
            }
        }
    }
}
