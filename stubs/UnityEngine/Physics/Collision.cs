// Stand-in for Unity's 3D contact data: Collision, ContactPoint and RaycastHit.
namespace UnityEngine
{
    /// <summary>
    /// Contact data from the contact step; ContactPoint has only point and normal, unlike Unity's,
    /// which also gives thisCollider, otherCollider and separation.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public ContactPoint[] contacts { get; }
        public Vector3 relativeVelocity { get; }

        internal Collision(Collider collider, Rigidbody rigidbody, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.contacts = contacts;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; }
        public Vector3 normal { get; }

        internal ContactPoint(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
