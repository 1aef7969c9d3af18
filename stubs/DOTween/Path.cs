// Stand-in for DOTween's path tweens: the path (Linear or Catmull-Rom, by arc length), its options and the plug-in that moves a transform along it.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        readonly PathType type;
        readonly Vector3[] wps;       // the given waypoints (the start point is added at Init)
        readonly int resolution;
        Vector3[] samples;            // points along the path
        float[] distances;            // path length up to each sample
        int[] segments;               // index of the waypoint each sample's segment starts from
        internal float length;

        internal Path(PathType type, Vector3[] waypoints, int resolution)
        {
            this.type = type;
            wps = waypoints;
            this.resolution = resolution;
        }

        // Samples the path from 'start' through the waypoints (and back to start if closed).
        internal void Init(Vector3 start, bool closed)
        {
            var pts = new List<Vector3> { start };
            pts.AddRange(wps);
            if (closed) pts.Add(start);
            int sub = type == PathType.Linear ? 1 : Mathf.Max(1, resolution);
            int count = (pts.Count - 1) * sub + 1;
            samples = new Vector3[count];
            distances = new float[count];
            segments = new int[count];
            samples[0] = start;
            for (int i = 0; i < pts.Count - 1; i++)
            {
                for (int k = 1; k <= sub; k++)
                {
                    int j = i * sub + k;
                    samples[j] = type == PathType.Linear ? pts[i + 1] : CatmullRom(pts, i, (float)k / sub, closed);
                    distances[j] = distances[j - 1] + Vector3.Distance(samples[j - 1], samples[j]);
                    segments[j] = i;
                }
            }
            length = distances[count - 1];
        }

        static Vector3 CatmullRom(List<Vector3> p, int i, float t, bool closed)
        {
            Vector3 p1 = p[i], p2 = p[i + 1];
            Vector3 p0 = i > 0 ? p[i - 1] : closed ? p[p.Count - 2] : p1 + (p1 - p2);
            Vector3 p3 = i + 2 < p.Count ? p[i + 2] : closed ? p[1] : p2 + (p2 - p1);
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
        }

        // The point at 'perc' (0..1) of the length; 'waypoint' is the last waypoint passed (0 = start).
        internal Vector3 GetPoint(float perc, out int waypoint)
        {
            int last = samples.Length - 1;
            float d = Mathf.Clamp01(perc) * length;
            if (last == 0 || d >= length) { waypoint = segments[last] + (last > 0 ? 1 : 0); return samples[last]; }
            int j = 1;
            while (j < last && distances[j] <= d) j++;
            float span = distances[j] - distances[j - 1];
            waypoint = segments[j];
            return Vector3.Lerp(samples[j - 1], samples[j], span > 0f ? (d - distances[j - 1]) / span : 1f);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        internal PathMode mode;
        /// <summary>
        /// DOTween's PathOptions holds an orient type (to the path, to a position or to a
        /// transform); this stub has only the hasLookAt flag, so a path tween here can only face
        /// along its own path.
        /// </summary>
        internal bool isClosedPath, hasLookAt;
        internal float lookAhead;
        internal AxisConstraint lockPositionAxis, lockRotationAxis;
    }
}

namespace DG.Tweening.Plugins
{
    internal static class PathPlugin
    {
        internal static TweenerCore<Vector3, Path, PathOptions> Create(Transform target, bool local, Vector3[] waypoints,
            float duration, PathType type, PathMode mode, int resolution)
        {
            var t = new TweenerCore<Vector3, Path, PathOptions> { target = target, duration = duration };
            Path path = t.endValue = new Path(type, waypoints, resolution);
            t.plugOptions.mode = mode;
            int lastWaypoint = -1;
            t.startup = () =>
            {
                path.Init(local ? target.localPosition : target.position, t.plugOptions.isClosedPath);
                return path.length;
            };
            t.setter = f =>
            {
                PathOptions o = t.plugOptions;
                Vector3 p = path.GetPoint(f, out int waypoint);
                p = ShortcutExtensions.Lock(p, local ? target.localPosition : target.position, o.lockPositionAxis);
                if (local) target.localPosition = p; else target.position = p;
                if (o.hasLookAt && o.mode != PathMode.Ignore)
                {
                    // TopDown2D is oriented like Full3D here (the game uses it for 3D animals, yaw locked by SetOptions).
                    float f0 = Mathf.Min(f, 1f - o.lookAhead);
                    Vector3 dir = path.GetPoint(f0 + o.lookAhead, out _) - path.GetPoint(f0, out _);
                    if (dir != Vector3.zero)
                    {
                        Quaternion current = local ? target.localRotation : target.rotation;
                        Vector3 euler = ShortcutExtensions.Lock(Quaternion.LookRotation(dir).eulerAngles, current.eulerAngles, o.lockRotationAxis);
                        if (local) target.localRotation = Quaternion.Euler(euler); else target.rotation = Quaternion.Euler(euler);
                    }
                }
                if (waypoint < lastWaypoint) lastWaypoint = -1; // a new loop
                while (lastWaypoint < waypoint && t.active)
                {
                    lastWaypoint++;
                    t.onWaypointChange?.Invoke(lastWaypoint);
                }
            };
            return DOTween.Add(t);
        }
    }
}
