// Stand-in for Unity's 3D colliders: shapes for contacts and raycasts (box, sphere, capsule, mesh as a box).
namespace UnityEngine
{
    public class Collider : Component, IShaped
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        public Bounds bounds
        {
            get
            {
                Shape s = GetShape(true);
                return new Bounds(s.center, s.Extents * 2f);
            }
        }

        // A unit box scaled by the transform (what a MeshCollider is taken as).
        internal virtual Shape GetShape(bool forRay)
        {
            return Shape.Box(transform.position, transform.lossyScale * 0.5f, transform.rotation);
        }

        internal float ScaledRadius(float radius)
        {
            Vector3 s = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal Shape ScaledBox(Vector3 center, Vector3 size)
        {
            return Shape.Box(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale) * 0.5f, transform.rotation);
        }

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

        Component IShaped.Self { get { return this; } }
        bool IShaped.Live { get { return Live; } }
        bool IShaped.Trigger { get { return isTrigger; } }
        IBody IShaped.Body { get { return attachedRigidbody; } }
        Shape IShaped.ContactShape { get { return GetShape(false); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Shape GetShape(bool forRay)
        {
            return ScaledBox(center, size);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Shape GetShape(bool forRay)
        {
            return Shape.Ball(transform.TransformPoint(center), ScaledRadius(radius));
        }
    }

    // A sphere of its radius for contacts, its box for raycasts.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape GetShape(bool forRay)
        {
            // The ray box always lies along local Y, which is Unity's default capsule direction; a
            // Unity capsule can also be set to lie along X or Z.
            if (forRay) return ScaledBox(center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f));
            return Shape.Ball(transform.TransformPoint(center), ScaledRadius(radius));
        }
    }

    public class MeshCollider : Collider
    {
    }
}
