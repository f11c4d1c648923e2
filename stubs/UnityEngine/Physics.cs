// Part of the Unity engine stand-in: Physics queries over the enabled colliders of active objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction.normalized, maxDistance, layerMask, out hitInfo, null);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live(layerMask))
                if (c.Overlaps(position, radius)) found.Add(c);
            return found.ToArray();
        }

        // Nearest entry of the ray d (unit) within maxDistance; colliders under skip are left out.
        internal static bool Cast(Vector3 o, Vector3 d, float maxDistance, int layerMask, out RaycastHit hit, Transform skip)
        {
            hit = new RaycastHit();
            hit.distance = float.MaxValue;
            foreach (Collider c in Live(layerMask))
            {
                float t; Vector3 n;
                if ((skip == null || !c.transform.IsChildOf(skip)) && c.RayHit(o, d, out t, out n) && t <= maxDistance && t < hit.distance)
                {
                    hit.distance = t; hit.point = o + d * t; hit.normal = n; hit.collider = c;
                }
            }
            if (hit.collider == null) hit = new RaycastHit();
            return hit.collider != null;
        }

        static IEnumerable<Collider> Live(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }
    }
}
