// Stand-in for UnityEngine.Bounds (axis-aligned box, used by colliders and renderers).
namespace UnityEngine
{
    /// <summary>
    /// This covers only part of Unity's Bounds: members such as Expand, ClosestPoint, SqrDistance
    /// and the == operator are not defined here.
    /// </summary>
    public struct Bounds
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        public bool Intersects(Bounds b)
        {
            Vector3 lo = min, hi = max, blo = b.min, bhi = b.max;
            return lo.x <= bhi.x && hi.x >= blo.x && lo.y <= bhi.y && hi.y >= blo.y && lo.z <= bhi.z && hi.z >= blo.z;
        }

        public void Encapsulate(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            SetMinMax(new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z)),
                new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z)));
        }

        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }

        public bool IntersectRay(Ray ray) { float d; return IntersectRay(ray, out d); }

        // Slab test. distance is where the ray enters the box (negative when it starts inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
                float b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < a || oi > b) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (a - oi) / di, t2 = (b - oi) / di;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
            }
            bool hit = tMax >= tMin && tMax >= 0f;
            distance = hit ? tMin : 0f;
            return hit;
        }
    }
}
