// Stand-in for Unity's Bounds (UnityEngine), for running the project's scripts on .NET.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>An axis-aligned box, kept as centre and extents (half the size).</summary>
    public struct Bounds : IEquatable<Bounds>
    {
        /// <summary>
        /// Unity's Bounds also exposes extents, Contains, Encapsulate and Expand, which this stub
        /// lacks. Its == compares center and extents with Vector3's approximate ==. This stub
        /// defines no == or != operator, so only the exact component Equals below is available.
        /// </summary>
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
        public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        /// <summary>
        /// Slab test. distance is where the ray enters the box along its direction (negative when the
        /// origin is already inside, as in Unity).
        /// </summary>
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-12f)
                {
                    if (os[i] < los[i] || os[i] > his[i]) { distance = 0f; return false; }
                    continue;
                }
                double t1 = (los[i] - os[i]) / (double)ds[i], t2 = (his[i] - os[i]) / (double)ds[i];
                if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
            }
            if (tMax < tMin || tMax < 0) { distance = 0f; return false; }
            distance = (float)tMin;
            return true;
        }

        public bool Equals(Bounds other) => m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        public override int GetHashCode() => m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center, m_Extents);
    }
}
