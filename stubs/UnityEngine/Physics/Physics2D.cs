// Stand-in for Unity's Physics2D queries: raycasts and circle overlaps against the 2D colliders' shapes.
namespace UnityEngine
{
    /// <summary>
    /// Queries scan every 2D collider in the scene against its circle or box shape: the nearest ray
    /// hit wins, and overlaps fill the buffer in scan order. Unity's queriesStartInColliders
    /// setting does not exist here, so that case is fixed.
    /// </summary>
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Like Unity's 2D default, a ray starting inside a collider hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D hit = default(RaycastHit2D);
            Vector3 o = origin, dir = ((Vector3)direction).normalized;
            float best = distance;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!Hits(c, layerMask) || !c.GetShape().Ray(o, dir, out float t, out Vector3 n)) continue;
                if (t < 0f) { t = 0f; n = -dir; }
                if (t > best) continue;
                best = t;
                hit = new RaycastHit2D { point = o + dir * t, normal = n, distance = t, collider = c };
            }
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var one = new Collider2D[1];
            return OverlapCircleNonAlloc(point, radius, one, layerMask) > 0 ? one[0] : null;
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            Shape probe = Shape.Ball(new Vector3(point.x, point.y, 0f), radius);
            int count = 0;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (count == results.Length) break;
                if (Hits(c, layerMask) && Shape.Overlap(probe, c.GetShape(), out _, out _, out _)) results[count++] = c;
            }
            return count;
        }

        static bool Hits(Collider2D c, int layerMask)
        {
            return c.Live && ((1 << c.gameObject.layer) & layerMask) != 0;
        }
    }
}
