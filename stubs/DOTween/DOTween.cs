// Stand-in for DOTween's static entry point and its runner component that updates every live tween each frame.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool drawGizmos = true;

        static DOTweenComponent runner;

        static DOTweenComponent Runner
        {
            get
            {
                if (runner == null)
                {
                    var go = new GameObject("[DOTween]");
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<DOTweenComponent>();
                }
                return runner;
            }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Runner.tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            if (runner != null) runner.tweens.Remove(t);
        }

        // Kills the live tweens of a target (completing them first if asked); returns how many.
        internal static int Kill(object target, bool complete)
        {
            if (runner == null) return 0;
            int count = 0;
            foreach (Tween t in runner.tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }
    }
}

namespace DG.Tweening.Core
{
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        [System.NonSerialized] internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            // Tweens created during this pass start next frame; killed ones are dropped after it.
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
                if (tweens[i].active) tweens[i].Update(Time.deltaTime);
            tweens.RemoveAll(t => !t.active);
        }
    }
}
