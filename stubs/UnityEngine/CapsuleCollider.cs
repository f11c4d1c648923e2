// Part of the Unity engine stand-in: CapsuleCollider (direction 0/1/2 = local x/y/z).
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        public int direction = 1;

        internal override void Segment(out Vector3 a, out Vector3 b, out float r) { Capsule(center, radius, height, direction, out a, out b, out r); }
    }
}
