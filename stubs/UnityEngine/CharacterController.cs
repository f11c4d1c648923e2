// Part of the Unity engine stand-in: CharacterController, a y capsule that stops on colliders below it.
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        [field: NonSerialized] public bool isGrounded { get; private set; }

        internal override void Segment(out Vector3 a, out Vector3 b, out float r) { Capsule(center, radius, height, 1, out a, out b, out r); }

        // Casts down from the bottom sphere's centre; lands the foot on a hit within the fall plus a skin.
        public void Move(Vector3 motion)
        {
            Vector3 a, b; float r; Segment(out a, out b, out r);
            Vector3 p = transform.position + motion, o = (a.y <= b.y ? a : b) + new Vector3(motion.x, 0, motion.z);
            RaycastHit hit;
            isGrounded = Physics.Cast(o, Vector3.down, r - motion.y + 0.08f, -1, out hit, transform) && motion.y < 0;
            if (isGrounded) p.y += hit.point.y - (o.y - r + motion.y);
            transform.position = p;
        }
    }
}
