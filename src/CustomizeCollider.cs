/*
 * Builds capsule colliders along a bone hierarchy from the editor: ticking Check makes the next
 * gizmo draw add a capsule to this object and then walk its children recursively. Each capsule is
 * sized to reach from its own object to a child, and every child whose name lacks "ik" gets a
 * capsule of its own for its children.
 */
using UnityEngine;

public class CustomizeCollider : MonoBehaviour
{
    public bool Check;
    void Start()
    {

    }

    CapsuleCollider lastCollider;
    void Update()
    {

    }

    void OnDrawGizmos()
    {
        if (Check)
        {
            Check = false;
            lastCollider = gameObject.AddComponent<CapsuleCollider>();
            AddColl(gameObject);
        }
    }

    void AddColl(GameObject g)
    {
        int Count = g.transform.childCount;
        CapsuleCollider parentCollider = lastCollider;
        for (int i = 0; i < Count; i++)
        {
            GameObject child = g.transform.GetChild(i).gameObject;
            if (child.name.Contains("ik"))
            {
                continue;
            }
                
            Ray ray = new Ray(Vector3.zero, child.transform.localPosition.normalized);
            float Magnitude = child.transform.localPosition.magnitude;
            // The capsule on g is reshaped for each child in turn, so with several children the
            // last one's span is kept. Example: a child at (0,2,0) gives center (0,1,0), height 2,
            // radius 0.2.
            lastCollider.center = ray.GetPoint(Magnitude / 2);
            lastCollider.height = Magnitude;
            lastCollider.radius = Magnitude / 10;
            lastCollider = child.AddComponent<CapsuleCollider>();
            lastCollider.direction = 0;
            AddColl(child);
            // Restores g's capsule so the next child reshapes it, not the capsule just added to
            // the previous child.
            lastCollider = parentCollider;
        }
    }
}
