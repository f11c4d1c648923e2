// Part of the Unity engine stand-in: BoxCollider, an oriented box (ray slab test in the box's frame).
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        static float[] A(Vector3 v) { return new[] { v.x, v.y, v.z }; }

        static Vector3 Axis(int i, float v) { return new Vector3(i == 0 ? v : 0, i == 1 ? v : 0, i == 2 ? v : 0); }

        float[] Half() { return A(Abs(Vector3.Scale(size, transform.lossyScale)) / 2); }

        float[] ToLocal(Vector3 v) { return A(transform.InverseTransformDirection(v)); }

        public override Bounds bounds
        {
            get
            {
                float[] h = Half();
                Vector3 e = Vector3.zero;
                for (int i = 0; i < 3; i++) e += Abs(transform.rotation * Axis(i, h[i]));
                return new Bounds(transform.TransformPoint(center), e * 2);
            }
        }

        internal override bool RayHit(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            float[] h = Half(), lo = ToLocal(o - transform.TransformPoint(center)), ld = ToLocal(d);
            float tmin = float.MinValue, tmax = float.MaxValue, sign = 0;
            int axis = -1;
            t = 0; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ld[i]) < 1e-8f)
                {
                    if (Math.Abs(lo[i]) > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
                if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); axis = i; sign = ld[i] > 0 ? -1 : 1; }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (axis < 0 || tmin < 0 || tmin > tmax) return false;
            t = tmin; normal = transform.rotation * Axis(axis, sign);
            return true;
        }

        internal override bool Overlaps(Vector3 p, float radius)
        {
            float[] h = Half(), l = ToLocal(p - transform.TransformPoint(center));
            float sq = 0;
            for (int i = 0; i < 3; i++) { float e = Math.Max(Math.Abs(l[i]) - h[i], 0); sq += e * e; }
            return sq <= radius * radius;
        }
    }
}
