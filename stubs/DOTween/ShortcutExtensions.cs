// Stand-in for DOTween's shortcut extensions on Transform and Material (the ones the game calls).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, x => { Vector3 s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.Fast)
                return Rotation(target, () => target.rotation, q => target.rotation = q, Quaternion.Euler(endValue), duration);
            Quaternion from = Quaternion.identity;
            return Make(target, duration, () => { from = target.localRotation; return endValue.magnitude; },
                f => target.localRotation = from * Quaternion.Euler(endValue * f));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotation(target, () => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Rotation(target, () => target.rotation, q => target.rotation = q, endValue, duration);
        }

        // Turns to face 'towards'; the constrained axes keep their rotation.
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
        {
            Quaternion from = Quaternion.identity, to = Quaternion.identity;
            return Make(target, duration, () =>
            {
                from = target.rotation;
                Vector3 dir = towards - target.position;
                Vector3 euler = dir == Vector3.zero ? from.eulerAngles : Quaternion.LookRotation(dir).eulerAngles;
                to = Quaternion.Euler(Lock(euler, from.eulerAngles, axisConstraint));
                return Quaternion.Angle(from, to);
            }, f => target.rotation = Quaternion.Slerp(from, to, f));
        }

        // Jumps numJumps times (parabolic arcs of height jumpPower) while moving to endValue.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            float y0 = 0f;
            var s = DOTween.Add(new Sequence { target = target });
            s.Insert(0f, Vector(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, v.z), endValue, duration, snapping).SetEase(Ease.Linear));
            s.Insert(0f, Make(target, duration, () => { y0 = target.position.y; return 0f; }, f =>
            {
                // DOTween raises a numJumps below 1 to 1 before building the jump; this stub keeps
                // it, so 0 makes u always 0 and the target slides to endValue with no hop.
                float u = f * numJumps % 1f;
                float y = y0 + (endValue.y - y0) * f + jumpPower * 4f * u * (1f - u);
                target.position = new Vector3(target.position.x, snapping ? Mathf.Round(y) : y, target.position.z);
            }).SetEase(Ease.Linear));
            return s;
        }

        // Shakes about the start position along 'strength' (vibrato shakes a second, fading out) and returns to it.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            Vector3[] offsets = null;
            return Make(target, duration, () =>
            {
                from = target.position;
                int shakes = Mathf.Max(2, (int)(vibrato * duration));
                offsets = new Vector3[shakes + 2]; // first and last are the start position
                for (int i = 1; i <= shakes; i++)
                    offsets[i] = strength * ((i % 2 == 1 ? 1f : -1f) * (1f - (i - 1f) / shakes) * UnityEngine.Random.Range(1f - randomness / 180f, 1f));
                return 0f;
            }, f =>
            {
                float k = Mathf.Clamp01(f) * (offsets.Length - 1);
                int i = Mathf.Min((int)k, offsets.Length - 2);
                target.position = Snap(from + Vector3.Lerp(offsets[i], offsets[i + 1], k - i), snapping);
            }).SetEase(Ease.Linear);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // DOTween uses gizmoColor to draw the path in the Scene view; this stub ignores it and
            // draws nothing.
            return PathPlugin.Create(target, false, path, duration, pathType, pathMode, resolution);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return PathPlugin.Create(target, true, path, duration, pathType, pathMode, resolution);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, false);
        }

        // Kills the tweens whose target is this component (a Transform's tweens are killed through the Transform).
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // Keeps the current value on the constrained axes.
        internal static Vector3 Lock(Vector3 value, Vector3 current, AxisConstraint axes)
        {
            if ((axes & AxisConstraint.X) != 0) value.x = current.x;
            if ((axes & AxisConstraint.Y) != 0) value.y = current.y;
            if ((axes & AxisConstraint.Z) != 0) value.z = current.z;
            return value;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        static Tweener Float(object target, Func<float> get, Action<float> set, float endValue, float duration, bool snapping)
        {
            float from = 0f;
            return Make(target, duration, () => { from = get(); return Math.Abs(endValue - from); }, f =>
            {
                float v = from + (endValue - from) * f;
                set(snapping ? Mathf.Round(v) : v);
            });
        }

        static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 endValue, float duration, bool snapping)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => { from = get(); return Vector3.Distance(from, endValue); },
                f => set(Snap(from + (endValue - from) * f, snapping)));
        }

        static Tweener Rotation(object target, Func<Quaternion> get, Action<Quaternion> set, Quaternion endValue, float duration)
        {
            Quaternion from = Quaternion.identity;
            return Make(target, duration, () => { from = get(); return Quaternion.Angle(from, endValue); },
                f => set(Quaternion.Slerp(from, endValue, f)));
        }

        static Tweener Make(object target, float duration, Func<float> startup, Action<float> setter)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, setter = setter });
        }
    }
}
