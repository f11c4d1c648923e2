using System.Collections.Generic;
using UnityEngine;

public class navMesh : MonoBehaviour
{
    public float Quanta = 1f;
    public int NodeLimit = 2000;

    /// <summary>
    /// Grid search on x and z in steps of Quanta; returns the start, the waypoints and the goal,
    /// or an empty list when the goal is not reached within NodeLimit expanded nodes.
    /// </summary>
    public List<Vector3> findPath(Vector3 from, Vector3 to)
    {
        List<Vector3> path = new List<Vector3>();
        BestNodeList open = new BestNodeList();
        HashSet<Vector3> visited = new HashSet<Vector3>();
        Vector3[] steps = { new Vector3(0, 0, Quanta), new Vector3(0, 0, -Quanta), new Vector3(Quanta, 0, 0), new Vector3(-Quanta, 0, 0) };
        open.Add(new NewNode(from, null, to, Quanta));
        visited.Add(Cell(from, from));
        for (int n = 0; n < NodeLimit && open.nodelist.Count > 0; n++)
        {
            NewNode node = open.PopBestNode();
            if (Vector3.Distance(node.Position, to) <= Quanta && !Physics.Linecast(node.Position, to))
            {
                path.Add(to);
                for (; node != null; node = node.Parent)
                    path.Insert(0, node.Position);
                return path;
            }
            foreach (Vector3 step in steps)
            {
                Vector3 next = node.Position + step;
                // Visited cells are keyed by whole steps from the start, free of rounding drift; a
                // refused step leaves its cell open to other neighbours.
                if (!visited.Contains(Cell(from, next)) && !Physics.Linecast(node.Position, next))
                {
                    visited.Add(Cell(from, next));
                    open.Add(new NewNode(next, node, to, Quanta));
                }
            }
        }
        return path;
    }

    Vector3 Cell(Vector3 from, Vector3 p)
    {
        return new Vector3(Mathf.Round((p.x - from.x) / Quanta), 0, Mathf.Round((p.z - from.z) / Quanta));
    }
}
