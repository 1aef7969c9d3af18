// Stand-in for Unity's 2D colliders: circle and box shapes at z = 0 (a polygon is taken as a unit box scaled by the transform).
namespace UnityEngine
{
    public class Collider2D : Behaviour, IShaped
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal virtual Shape GetShape()
        {
            return Box(Vector2.one);
        }

        internal Vector3 Center
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                return new Vector3(c.x, c.y, 0f);
            }
        }

        // The box is deep in z so that only x and y decide contacts.
        internal Shape Box(Vector2 size)
        {
            Vector3 s = transform.lossyScale;
            return Shape.Box(Center, new Vector3(size.x * s.x * 0.5f, size.y * s.y * 0.5f, 1e6f), Quaternion.Euler(0f, 0f, transform.eulerAngles.z));
        }

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

        Component IShaped.Self { get { return this; } }
        bool IShaped.Live { get { return Live; } }
        bool IShaped.Trigger { get { return isTrigger; } }
        IBody IShaped.Body { get { return attachedRigidbody; } }
        Shape IShaped.ContactShape { get { return GetShape(); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape.Ball(Center, radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape GetShape()
        {
            return Box(size);
        }
    }

    public class PolygonCollider2D : Collider2D
    {
    }
}
