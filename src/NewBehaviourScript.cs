/*
 * Moves this object toward the main camera along a path from the navMesh script. Update asks for a
 * path when none is held, walks through its points, and clears it at the end so the next frame
 * plans again.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public partial class NewBehaviourScript : MonoBehaviour
{
    public navMesh navMeshScript;
    public List<Vector3> path;
    public int targetNodeIndex;
    public Vector3 targetNode;
    public float moveSpeed = 3f;
    public float distanceToNode = 3f;

    public virtual void Start()
    {
        navMeshScript = (navMesh)((navMesh)Object.FindObjectOfType(typeof(navMesh))).GetComponent("navMesh");
    }

    public virtual void Update()
    {
        if (RuntimeServices.EqualityOperator(path, null))
        {
            path = navMeshScript.findPath(transform.position, Camera.main.transform.position);
            targetNodeIndex = 0;
        }
        if (targetNodeIndex < path.Count)
        {
            targetNode = path[targetNodeIndex];
            // Advances to the next point once within distanceToNode, 3 units by default.
            if (Vector3.Distance(transform.position, targetNode) < distanceToNode)
                targetNodeIndex++;
        }
        else
            path = null;
        // Moves moveSpeed units per second toward targetNode, which keeps its last value in the
        // frame the path is cleared.
        transform.position = transform.position + (moveSpeed * (targetNode - transform.position).normalized * Time.deltaTime);
    }
}
