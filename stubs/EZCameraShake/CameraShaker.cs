// Stand-in for EZ Camera Shake: shakes offset the camera's local position and rotation, then return it to rest.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>Found by its GameObject's name. Rest pose: the local pose when a shake starts from still.</summary>
    public class CameraShaker : MonoBehaviour
    {
        static readonly Dictionary<string, CameraShaker> instances = new Dictionary<string, CameraShaker>();

        [System.NonSerialized] readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        [System.NonSerialized] Vector3 restPosition, restEuler;

        public static CameraShaker GetInstance(string name)
            => instances.TryGetValue(name, out CameraShaker shaker) && shaker != null ? shaker : null;

        void Awake() => instances[name] = this;

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            if (shakes.Count == 0)
            {
                restPosition = transform.localPosition;
                restEuler = transform.localEulerAngles;
            }
            var shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
            shakes.Add(shake);
            return shake;
        }

        void Update()
        {
            if (shakes.Count == 0) return;
            shakes.RemoveAll(s => s.Stop || s.Done && s.DeleteOnInactive);
            Vector3 position = Vector3.zero, rotation = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes)
            {
                Vector3 amount = shake.UpdateShake(Time.deltaTime);
                position += Vector3.Scale(amount, shake.PositionInfluence);
                rotation += Vector3.Scale(amount, shake.RotationInfluence);
            }
            transform.localPosition = restPosition + position;
            transform.localEulerAngles = restEuler + rotation;
        }
    }

    /// <summary>One shake: fades in, then straight out (ShakeOnce). Setting Stop ends it at once.</summary>
    public class CameraShakeInstance
    {
        public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        public Vector3 RotationInfluence = Vector3.one;
        public bool DeleteOnInactive = true;
        public bool Stop;

        readonly float magnitude, roughness, fadeInTime, fadeOutTime;
        float fade, tick;
        bool fadingIn;

        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.fadeInTime = fadeInTime;
            this.fadeOutTime = fadeOutTime;
            fadingIn = fadeInTime > 0f;
            fade = fadingIn ? 0f : 1f;
        }

        public bool Done => !fadingIn && fade <= 0f;

        internal Vector3 UpdateShake(float deltaTime)
        {
            if (fadingIn)
            {
                fade = Mathf.Min(1f, fade + deltaTime / fadeInTime);
                fadingIn = fade < 1f;
            }
            else fade = fadeOutTime > 0f ? Mathf.Max(0f, fade - deltaTime / fadeOutTime) : 0f;
            tick += deltaTime * roughness;
            // Smooth noise without UnityEngine.Random, so a shake does not disturb the game's random sequence.
            var noise = new Vector3(Mathf.Sin(tick * 6.1f), Mathf.Sin(tick * 7.3f + 1f), Mathf.Sin(tick * 5.3f + 2f));
            return noise * (0.5f * magnitude * fade);
        }
    }
}
