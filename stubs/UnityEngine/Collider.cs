// Part of the Unity engine stand-in: Collider, the base of the physics shapes (a capsule segment unless overridden).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public virtual Bounds bounds
        {
            // Ignores enabled and the object's active state; Unity returns empty bounds for a
            // disabled collider or an inactive object.
            get
            {
                Vector3 a, b; float r; Segment(out a, out b, out r);
                return new Bounds((a + b) / 2, Vector3.Max(a, b) - Vector3.Min(a, b) + Vector3.one * (2 * r));
            }
        }

        internal virtual void Segment(out Vector3 a, out Vector3 b, out float r) { a = b = transform.position; r = 0; }

        internal void Capsule(Vector3 center, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            r = radius * (direction == 0 ? Math.Max(s.y, s.z) : direction == 1 ? Math.Max(s.x, s.z) : Math.Max(s.x, s.y));
            Vector3 axis = transform.rotation * (direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward);
            Vector3 c = transform.TransformPoint(center), half = axis * Math.Max(height * along / 2 - r, 0);
            a = c - half; b = c + half;
        }

        // Distance along the unit direction d to where the ray enters; false if it misses or starts inside.
        internal virtual bool RayHit(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            Vector3 a, b; float r; Segment(out a, out b, out r);
            t = float.MaxValue; normal = Vector3.zero;
            if ((o - Closest(o, a, b)).sqrMagnitude < r * r) return false;
            Vector3 ba = b - a, oa = o - a;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
            float qa = baba - bard * bard, qb = baba * Vector3.Dot(d, oa) - baoa * bard, qc = baba * Vector3.Dot(oa, oa) - baoa * baoa - r * r * baba;
            float h = qb * qb - qa * qc;
            if (qa > 1e-8f && h >= 0)
            {
                float tc = (-qb - (float)Math.Sqrt(h)) / qa, y = baoa + tc * bard;
                if (tc >= 0 && y > 0 && y < baba) t = tc;
            }
            SphereHit(o, d, a, r, ref t);
            SphereHit(o, d, b, r, ref t);
            if (t == float.MaxValue) return false;
            Vector3 p = o + d * t;
            normal = (p - Closest(p, a, b)).normalized;
            return true;
        }

        internal virtual bool Overlaps(Vector3 p, float radius)
        {
            Vector3 a, b; float r; Segment(out a, out b, out r);
            return (p - Closest(p, a, b)).magnitude <= r + radius;
        }

        static void SphereHit(Vector3 o, Vector3 d, Vector3 c, float r, ref float t)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), h = b * b - (Vector3.Dot(oc, oc) - r * r);
            if (h < 0) return;
            float s = -b - (float)Math.Sqrt(h);
            if (s >= 0 && s < t) t = s;
        }

        static Vector3 Closest(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float l = Vector3.Dot(ab, ab);
            return l < 1e-12f ? a : a + ab * Math.Max(0, Math.Min(1, Vector3.Dot(p - a, ab) / l));
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }
}
