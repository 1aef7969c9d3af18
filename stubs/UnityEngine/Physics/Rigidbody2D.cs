// Stand-in for Unity's Rigidbody2D: integrates gravity and velocity each fixed step, then runs the plain contact step.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component, IBody
    {
        [System.NonSerialized] public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool freezeRotation;
        public CollisionDetectionMode2D collisionDetectionMode;
        [System.NonSerialized] List<Contact> contacts;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            float m = Mathf.Max(mass, 1e-7f);
            velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
        }

        // A body with a joint of its own or one connected to it stays where it is: there is no
        // joint solver, and the game's hinges hold boards up until they are removed.
        bool Held
        {
            get
            {
                if (GetComponent<Joint2D>() != null) return true;
                foreach (Joint2D j in Object.FindObjectsOfType<Joint2D>())
                    if (j.enabled && j.connectedBody == this) return true;
                return false;
            }
        }

        private void FixedUpdate()
        {
            if (!isKinematic && !Held)
            {
                float dt = Time.fixedDeltaTime;
                velocity += Physics2D.gravity * gravityScale * dt;
                transform.position += (Vector3)(velocity * dt);
            }
            ContactStep.Run(this, Object.FindObjectsOfType<Collider2D>(), true);
        }

        private void OnDisable()
        {
            Contacts.Clear();
        }

        Component IBody.Self { get { return this; } }
        Vector3 IBody.Velocity { get { return velocity; } set { velocity = value; } }
        bool IBody.Kinematic { get { return isKinematic; } }
        bool IBody.Movable { get { return !isKinematic && !Held; } }
        bool IBody.Detects { get { return true; } }
        List<Contact> IBody.Contacts { get { return Contacts; } }
        List<Contact> Contacts { get { return contacts ?? (contacts = new List<Contact>()); } }
    }
}
