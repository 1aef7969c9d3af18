// Stand-in for Unity's ParticleSystem (no drawing): play state, emission over time and particles that live out their lifetime.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Module data lives on the system; the module structs read and write it, as in Unity.
        float duration = 5f;
        bool looping = true;
        bool playOnAwake = true;
        MinMaxCurve startLifetime = 5f;
        bool emissionEnabled = true;
        MinMaxCurve rateOverTime = 10f;
        /// <summary>
        /// This flag is only stored, and no particle ever collides in this stub; in Unity an
        /// enabled collision module makes particles hit colliders.
        /// </summary>
        bool collisionEnabled;

        [NonSerialized] List<float> particles = new List<float>();
        [NonSerialized] bool playing, emitting, paused;
        [NonSerialized] float playTime, toEmit;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public CollisionModule collision => new CollisionModule(this);

        public bool isPlaying => playing && !paused;
        public bool isEmitting => playing && emitting && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing && !paused && particles.Count == 0;
        public int particleCount => particles.Count;
        /// <summary>
        /// Setting time here only overwrites playTime and leaves the live particles as they are,
        /// whereas in Unity it seeks the simulation to that point.
        /// </summary>
        public float time { get => playTime; set => playTime = value; }

        public void Play(bool withChildren = true) => ForEach(withChildren, ps =>
        {
            if (ps.paused) ps.paused = false;
            else if (!ps.playing) { ps.playing = ps.emitting = true; ps.playTime = ps.toEmit = 0f; }
        });

        // Emission stops at once; particles already out live on, as with Unity's default StopEmitting.
        public void Stop(bool withChildren = true) => ForEach(withChildren, ps => ps.playing = ps.emitting = ps.paused = false);
        public void Pause(bool withChildren = true) => ForEach(withChildren, ps => ps.paused = ps.playing || ps.particles.Count > 0);
        public void Clear(bool withChildren = true) => ForEach(withChildren, ps => ps.particles.Clear());

        public bool IsAlive(bool withChildren = true)
        {
            bool alive = false;
            ForEach(withChildren, ps => alive |= !ps.isStopped);
            return alive;
        }

        public void Emit(int count)
        {
            // Each particle is just its remaining lifetime, always startLifetime.constantMax, and
            // the list has no upper bound; Unity picks a lifetime between constantMin and
            // constantMax in its two-constants mode and caps the count at main.maxParticles.
            for (int i = 0; i < count; i++) particles.Add(startLifetime.constantMax);
        }

        void ForEach(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren) { action(this); return; }
            foreach (var ps in GetComponentsInChildren<ParticleSystem>()) action(ps);
        }

        void OnEnable()
        {
            if (playOnAwake) Play(false);
        }

        void OnDisable()
        {
            Stop(false);
            particles.Clear();
        }

        void Update()
        {
            if (paused) return;
            float dt = Time.deltaTime;
            for (int i = particles.Count - 1; i >= 0; i--)
                if ((particles[i] -= dt) <= 0f) particles.RemoveAt(i);
            if (!playing) return;
            if (emitting)
            {
                playTime += dt;
                if (emissionEnabled)
                {
                    toEmit += rateOverTime.constantMax * dt;
                    Emit((int)toEmit);
                    toEmit -= (int)toEmit;
                }
                if (playTime >= duration)
                {
                    if (looping) playTime %= duration;
                    else emitting = false;
                }
            }
            if (!emitting && particles.Count == 0) playing = false;
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
            public float constant { get => constantMax; set => constantMin = constantMax = value; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get => system.looping; set => system.looping = value; }
            public float duration { get => system.duration; set => system.duration = value; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
            public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }

        public struct CollisionModule
        {
            readonly ParticleSystem system;
            internal CollisionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.collisionEnabled; set => system.collisionEnabled = value; }
        }
    }
}
