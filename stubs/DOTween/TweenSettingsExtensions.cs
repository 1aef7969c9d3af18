// Stand-in for DOTween's chained tween settings and controls (each returns the tween with its own type).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever; loops restart from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // DOTween's SetLoops also takes a LoopType such as Yoyo or Incremental; this stub has
            // no such parameter.
            t.loops = loops < 0 ? -1 : Mathf.Max(loops, 1);
            return t;
        }

        // The duration given at creation becomes a speed (units per second).
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        // Called with the index of each waypoint reached (0 is the start point).
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            t.onWaypointChange = action;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t,
            bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.isClosedPath = closePath;
            return t.SetOptions(lockPosition, lockRotation);
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t,
            AxisConstraint lockPosition, AxisConstraint lockRotation = AxisConstraint.None)
        {
            t.plugOptions.lockPositionAxis = lockPosition;
            t.plugOptions.lockRotationAxis = lockRotation;
            return t;
        }

        // Orients the target toward the point lookAhead (fraction of the path) ahead.
        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead)
        {
            t.plugOptions.hasLookAt = true;
            t.plugOptions.lookAhead = Mathf.Clamp(lookAhead, 0.0001f, 0.9999f);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            // DOTween's Pause returns a null tween untouched, logging it when logging is on; this
            // stub throws a NullReferenceException on null.
            t.playing = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.IsComplete) t.playing = true;
            return t;
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            // As with Pause, DOTween returns on a null tween, where this stub throws a
            // NullReferenceException.
            if (!t.active) return;
            if (complete) t.Complete();
            t.active = false;
        }
    }
}
