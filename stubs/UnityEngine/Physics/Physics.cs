// Stand-in for Unity's Physics queries: raycasts against the colliders' shapes, nearest hit wins.
namespace UnityEngine
{
    /// <summary>
    /// Raycasts scan every collider in the scene, test its sphere or box shape and keep the nearest
    /// hit in range; unlike Unity, there is no QueryTriggerInteraction argument, so triggers are
    /// always hit.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // Like Unity, a ray starting inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.Live || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (!c.GetShape(true).Ray(origin, dir, out float t, out Vector3 n) || t < 0f || t > best) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
            }
            return found;
        }
    }
}
