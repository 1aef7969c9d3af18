// Stand-in for the physics engine's core: collider shapes, overlap and ray tests, and the contact step shared by 3D and 2D.
using System.Collections.Generic;

namespace UnityEngine
{
    // A collider reduced to a sphere or an oriented box in world space (2D shapes lie at z = 0).
    internal struct Shape
    {
        /// <summary>
        /// Every collider is reduced to a sphere or a box, and each body calls ContactStep.Run
        /// after moving in its fixed step. Run tests the body's colliders against the rest, pushes
        /// back the one movable side and compares the pairs it finds with the body's stored contact
        /// list to send enter and exit messages. Unlike Unity's engine, there is no broad phase:
        /// every run walks every pair of colliders.
        /// </summary>
        public bool round;
        public Vector3 center;
        public float radius;
        public Vector3 half;
        public Quaternion rot;

        public static Shape Ball(Vector3 center, float radius)
        {
            return new Shape { round = true, center = center, radius = radius, rot = Quaternion.identity };
        }

        public static Shape Box(Vector3 center, Vector3 half, Quaternion rot)
        {
            return new Shape { center = center, half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z)), rot = rot };
        }

        // Half size of the world axis-aligned box around the shape.
        public Vector3 Extents
        {
            get
            {
                if (round) return new Vector3(radius, radius, radius);
                Vector3 ax = rot * new Vector3(half.x, 0f, 0f), ay = rot * new Vector3(0f, half.y, 0f), az = rot * new Vector3(0f, 0f, half.z);
                return new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                                   Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                                   Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            }
        }

        // Overlap of a with b: normal points from b towards a, depth is how far a must move along it.
        public static bool Overlap(Shape a, Shape b, out Vector3 normal, out float depth, out Vector3 point)
        {
            if (a.round && b.round)
            {
                Vector3 d = a.center - b.center;
                float dist = d.magnitude;
                normal = dist > 0f ? d / dist : Vector3.up;
                depth = a.radius + b.radius - dist;
                point = b.center + normal * b.radius;
                return depth > 0f;
            }
            if (a.round) return BallBox(a, b, out normal, out depth, out point);
            if (b.round)
            {
                bool hit = BallBox(b, a, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            // Two boxes are compared by their world axis-aligned extents, so a rotated box
            // collides as its enclosing box and the normal is always a world axis; Unity's engine
            // tests the oriented shapes.
            Vector3 ea = a.Extents, eb = b.Extents, c = a.center - b.center;
            normal = Vector3.zero;
            depth = float.MaxValue;
            float[] mid = new float[3];
            for (int i = 0; i < 3; i++)
            {
                float o = At(ea, i) + At(eb, i) - Mathf.Abs(At(c, i));
                if (o <= 0f)
                {
                    point = Vector3.zero;
                    return false;
                }
                if (o < depth)
                {
                    depth = o;
                    normal = Axis(i, Mathf.Sign(At(c, i)));
                }
                mid[i] = (Mathf.Max(At(a.center, i) - At(ea, i), At(b.center, i) - At(eb, i)) + Mathf.Min(At(a.center, i) + At(ea, i), At(b.center, i) + At(eb, i))) * 0.5f;
            }
            point = new Vector3(mid[0], mid[1], mid[2]);
            return true;
        }

        static float At(Vector3 v, int i)
        {
            return i == 0 ? v.x : i == 1 ? v.y : v.z;
        }

        static Vector3 Axis(int i, float s)
        {
            return new Vector3(i == 0 ? s : 0f, i == 1 ? s : 0f, i == 2 ? s : 0f);
        }

        // Ball against box: normal points from the box towards the ball, point lies on the box.
        static bool BallBox(Shape s, Shape box, out Vector3 normal, out float depth, out Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(box.rot) * (s.center - box.center);
            Vector3 h = box.half;
            Vector3 near = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            Vector3 diff = local - near;
            float dist = diff.magnitude;
            Vector3 n;
            if (dist > 0f)
            {
                n = diff / dist;
                depth = s.radius - dist;
            }
            else
            {
                // Centre inside the box: leave through the nearest face.
                int axis = 0;
                for (int i = 1; i < 3; i++)
                    if (At(h, i) - Mathf.Abs(At(local, i)) < At(h, axis) - Mathf.Abs(At(local, axis))) axis = i;
                n = Axis(axis, Mathf.Sign(At(local, axis)));
                near = local + n * (At(h, axis) - Mathf.Abs(At(local, axis)));
                depth = At(h, axis) - Mathf.Abs(At(local, axis)) + s.radius;
            }
            normal = box.rot * n;
            point = box.center + box.rot * near;
            return depth > 0f;
        }

        // Ray (unit direction) against the shape. t is the entry distance, negative when the origin is inside.
        public bool Ray(Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
        {
            t = 0f;
            normal = Vector3.zero;
            if (round)
            {
                Vector3 m = origin - center;
                float b = Vector3.Dot(m, dir), disc = b * b - (Vector3.Dot(m, m) - radius * radius);
                if (disc < 0f || -b + Mathf.Sqrt(disc) < 0f) return false;
                t = -b - Mathf.Sqrt(disc);
                normal = (origin + dir * t - center).normalized;
                return true;
            }
            Quaternion inv = Quaternion.Inverse(rot);
            Vector3 o = inv * (origin - center), d = inv * dir, n = Vector3.zero;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = At(o, i), di = At(d, i), hi = At(half, i);
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (Mathf.Abs(oi) > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin)
                {
                    tmin = t1;
                    n = Axis(i, di > 0f ? -1f : 1f);
                }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            t = tmin;
            normal = rot * n;
            return true;
        }
    }

    // What the contact step needs from Rigidbody / Rigidbody2D.
    internal interface IBody
    {
        Component Self { get; }
        Vector3 Velocity { get; set; }
        bool Kinematic { get; }
        bool Movable { get; }
        bool Detects { get; }
        List<Contact> Contacts { get; }
    }

    // What the contact step needs from Collider / Collider2D.
    internal interface IShaped
    {
        Component Self { get; }
        bool Live { get; }
        bool Trigger { get; }
        IBody Body { get; }
        Shape ContactShape { get; }
    }

    internal struct Contact
    {
        public IShaped mine, other;
        public bool trigger;
    }

    internal static class ContactStep
    {
        // Runs after a body has moved: finds its contacts, bounces it off static or kinematic
        // colliders and sends the enter/exit messages. A pair of two bodies is handled by the one
        // with the lower instance id.
        public static void Run(IBody body, IShaped[] all, bool twoD)
        {
            var now = new List<Contact>();
            int id = body.Self.GetInstanceID();
            if (body.Detects)
            {
                foreach (IShaped mine in all)
                {
                    if (mine.Body != body) continue;
                    foreach (IShaped other in all)
                    {
                        if (!mine.Live) break;
                        IBody ob = other.Body;
                        if (ob == body || !other.Live) continue;
                        if (ob != null && (!ob.Detects || ob.Self.GetInstanceID() < id)) continue;
                        bool trigger = mine.Trigger || other.Trigger;
                        if (!trigger && body.Kinematic && (ob == null || ob.Kinematic)) continue;
                        if (!Shape.Overlap(mine.ContactShape, other.ContactShape, out Vector3 n, out float depth, out Vector3 p)) continue;
                        now.Add(new Contact { mine = mine, other = other, trigger = trigger });
                        bool fresh = !body.Contacts.Exists(c => c.mine == mine && c.other == other);
                        if (!trigger) Respond(body, ob, n, depth);
                        if (fresh) Send(mine, other, trigger, true, n, p, twoD);
                    }
                }
            }
            foreach (Contact c in body.Contacts.ToArray())
            {
                if (!now.Exists(x => x.mine == c.mine && x.other == c.other) && c.mine.Live && c.other.Live)
                    Send(c.mine, c.other, c.trigger, false, Vector3.zero, Vector3.zero, twoD);
            }
            body.Contacts.Clear();
            if (body.Self != null && body.Self.gameObject.activeInHierarchy) body.Contacts.AddRange(now);
        }

        /// <summary>
        /// Only one side ever moves: a movable body is bounced off one that cannot move, and when
        /// both or neither can move nothing is pushed, unlike Unity, which separates two dynamic
        /// bodies by their masses. Friction and physics-material bounciness play no part.
        /// </summary>
        static void Respond(IBody a, IBody b, Vector3 n, float depth)
        {
            bool ma = a.Movable, mb = b != null && b.Movable;
            if (ma && !mb) Bounce(a, n, depth);
            else if (mb && !ma) Bounce(b, -n, depth);
        }

        // Reflects the velocity about the normal (no energy loss) and pushes the body out.
        static void Bounce(IBody body, Vector3 n, float depth)
        {
            Vector3 v = body.Velocity;
            float into = Vector3.Dot(v, n);
            if (into < 0f) body.Velocity = v - 2f * into * n;
            body.Self.transform.position += n * depth;
        }

        static void Send(IShaped a, IShaped b, bool trigger, bool enter, Vector3 n, Vector3 p, bool twoD)
        {
            // Only Enter and Exit are sent; Unity also sends OnCollisionStay and OnTriggerStay
            // each step while a contact lasts.
            string name = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit") + (twoD ? "2D" : "");
            Vector3 va = a.Body != null ? a.Body.Velocity : Vector3.zero, vb = b.Body != null ? b.Body.Velocity : Vector3.zero;
            Deliver(a, name, trigger ? b.Self : Hit(b, n, p, va - vb, enter, twoD));
            Deliver(b, name, trigger ? a.Self : Hit(a, -n, p, vb - va, enter, twoD));
        }

        // The Collision(2D) a receiver gets about the other collider.
        static object Hit(IShaped other, Vector3 n, Vector3 p, Vector3 relative, bool withContact, bool twoD)
        {
            if (twoD)
                return new Collision2D((Collider2D)other.Self, other.Body as Rigidbody2D,
                    withContact ? new[] { new ContactPoint2D(p, n) } : new ContactPoint2D[0], relative);
            return new Collision((Collider)other.Self, other.Body as Rigidbody,
                withContact ? new[] { new ContactPoint(p, n) } : new ContactPoint[0], relative);
        }

        static void Deliver(IShaped receiver, string name, object arg)
        {
            GameObject go = receiver.Self.gameObject;
            go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
            IBody body = receiver.Body;
            if (body != null && body.Self != null && body.Self.gameObject != go)
                body.Self.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
