// Stand-in for Unity's 2D contact data: Collision2D, ContactPoint2D and RaycastHit2D.
namespace UnityEngine
{
    /// <summary>
    /// 2D contact data from the contact step, built from Vector3 values that keep only x and y;
    /// ContactPoint2D has only point and normal, unlike Unity's.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public ContactPoint2D[] contacts { get; }
        public Vector2 relativeVelocity { get; }

        internal Collision2D(Collider2D collider, Rigidbody2D rigidbody, ContactPoint2D[] contacts, Vector3 relativeVelocity)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.contacts = contacts;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; }
        public Vector2 normal { get; }

        internal ContactPoint2D(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
