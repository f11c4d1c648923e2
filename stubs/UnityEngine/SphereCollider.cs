// Part of the Unity engine stand-in: SphereCollider.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            a = b = transform.TransformPoint(center);
            r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
        }
    }
}
