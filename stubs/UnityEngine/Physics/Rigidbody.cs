// Stand-in for Unity's Rigidbody: integrates gravity and velocity each fixed step, then runs the plain contact step.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves by velocity alone: rotation is never simulated, so freezeRotation has no effect, and
    /// mass matters only inside AddForce.
    /// </summary>
    public class Rigidbody : Component, IBody
    {
        [System.NonSerialized] public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public bool detectCollisions = true;
        [System.NonSerialized] List<Contact> contacts;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// Sets the position at once, where Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float m = Mathf.Max(mass, 1e-7f), dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / m * dt; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / m; break;
                default: velocity += force; break;
            }
        }

        // Pushes away from the centre, falling off linearly to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (dist > explosionRadius) return;
            AddForce((dist > 0f ? d / dist : Vector3.up) * explosionForce * (1f - dist / Mathf.Max(explosionRadius, 1e-7f)));
        }

        private void FixedUpdate()
        {
            if (!isKinematic)
            {
                float dt = Time.fixedDeltaTime;
                if (useGravity) velocity += Physics.gravity * dt;
                if (drag > 0f) velocity *= Mathf.Clamp01(1f - drag * dt);
                transform.position += velocity * dt;
            }
            ContactStep.Run(this, Object.FindObjectsOfType<Collider>(), false);
        }

        private void OnDisable()
        {
            Contacts.Clear();
        }

        Component IBody.Self { get { return this; } }
        Vector3 IBody.Velocity { get { return velocity; } set { velocity = value; } }
        bool IBody.Kinematic { get { return isKinematic; } }
        bool IBody.Movable { get { return !isKinematic; } }
        bool IBody.Detects { get { return detectCollisions; } }
        List<Contact> IBody.Contacts { get { return Contacts; } }
        List<Contact> Contacts { get { return contacts ?? (contacts = new List<Contact>()); } }
    }
}
