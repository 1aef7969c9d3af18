// Stand-in for DOTween's tween classes (Tween, Tweener, Sequence, TweenerCore), advanced by the frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public abstract class Tween
    {
        public float timeScale = 1f;

        internal object target;
        internal float delay, duration;
        internal int loops = 1;                 // -1: forever
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, isSpeedBased;
        internal TweenCallback onStepComplete, onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal bool active = true, playing = true, started;
        internal float elapsedDelay, elapsed;   // elapsed: time into the current loop
        internal int completedLoops;

        internal bool IsComplete => loops >= 0 && completedLoops >= loops;

        // Captures the start values; called once, when the delay is over.
        internal abstract void Startup();

        // Puts the target in its state at 'time' seconds into a loop.
        internal abstract void Apply(float time);

        internal void Begin()
        {
            started = true;
            Startup();
        }

        internal void Update(float dt)
        {
            if (target is UnityEngine.Object o && o == null) { active = false; return; }
            if (!playing) return;
            dt *= timeScale;
            if (!started)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                Begin();
            }
            elapsed += dt;
            while (true)
            {
                if (elapsed < duration) { Apply(elapsed); return; }
                Apply(duration);
                elapsed -= duration;
                completedLoops++;
                onStepComplete?.Invoke();
                if (!active) return;
                if (IsComplete) { Finish(); return; }
                if (duration <= 0f) return; // an empty looping tween loops once per frame
            }
        }

        internal void Finish()
        {
            playing = false;
            onComplete?.Invoke();
            if (autoKill) active = false;
        }

        // Jumps to the end and calls OnComplete (DOKill(true)).
        internal void Complete()
        {
            if (!active || IsComplete) return;
            if (!started) Begin();
            Apply(duration);
            completedLoops = Math.Max(loops, 1);
            Finish();
        }
    }

    public class Tweener : Tween
    {
        internal Func<float> startup;   // captures the start values; returns the distance to cover (for SetSpeedBased)
        internal Action<float> setter;  // sets the target at an eased progress

        internal override void Startup()
        {
            float distance = startup();
            if (isSpeedBased && duration > 0f) duration = distance / duration;
        }

        internal override void Apply(float time)
        {
            setter(duration > 0f ? EaseManager.Evaluate(ease, time / duration) : 1f);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();

        internal Sequence() { ease = Ease.Linear; }

        // Nests a tween at a time position; the sequence drives it from then on.
        internal Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            children.Add(t);
            starts.Add(atPosition);
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float time)
        {
            if (duration > 0f) time = EaseManager.Evaluate(ease, time / duration) * duration;
            for (int i = 0; i < children.Count; i++)
            {
                Tween child = children[i];
                float local = time - starts[i];
                if (local < 0f) continue;
                if (!child.started) child.Begin();
                child.Apply(Math.Min(local, child.duration));
            }
        }
    }
}

namespace DG.Tweening.Core
{
    // The type of path tweens (TweenerCore<Vector3, Path, PathOptions>), so path settings keep it through a chain.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal T2 endValue;
        internal TPlugOptions plugOptions;
    }
}
