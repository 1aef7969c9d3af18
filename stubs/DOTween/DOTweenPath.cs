// Stand-in for DOTween Pro's DOTweenPath component: holds waypoints and plays a path tween over them on DOPlay.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1f;
        public PathType pathType = PathType.Linear;
        public List<Vector3> wps = new List<Vector3>();

        [System.NonSerialized] Tween tween;

        public void DOPlay()
        {
            if (tween == null || !tween.active) tween = transform.DOPath(wps.ToArray(), duration, pathType);
            else tween.Play();
        }
    }
}
