/*
 * Defines a search node scored by steps from the start plus straight-line distance to the
 * destination in grid steps. It also defines a list that keeps the lower-scored of its last two
 * entries at the end, where PopBestNode takes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewNode
{
    public float SourceScore;
    public float DestinationScore;
    public float TotalScore;
    public NewNode Parent;
    public Vector3 Position;
    public NewNode(Vector3 loc, NewNode parent, Vector3 Destination, float Quanta)
    {
        Position = loc;
        Parent = parent;
        if (parent != null)
        {
            
            SourceScore = parent.SourceScore + 1;
        }
        else
        {
            SourceScore = 0;
        }
        DestinationScore = (loc - Destination).magnitude / Quanta;
        TotalScore = DestinationScore + SourceScore;
    }
}
public class BestNodeList
{
    public List<NewNode> nodelist;
    public BestNodeList()
    {
        nodelist = new List<NewNode>();
    }

    /// <summary>
    /// Only the new node and the current last entry are compared. The lower one ends up last and
    /// the other sits just before it, while earlier entries are never reordered, so the list is not
    /// fully sorted.
    /// </summary>
    public void Add(NewNode n)
    {
        if (nodelist.Count == 0)
        {
            nodelist.Add(n);
        }
        else
        {
            NewNode last = nodelist[nodelist.Count - 1];
            if (n.TotalScore < last.TotalScore)
            {
                nodelist.Add(n);

            }
            else
            {

                nodelist[nodelist.Count - 1] = n;
                nodelist.Add(last);

            }
        }
        
    }
    /// <summary>
    /// On an empty list the index is -1 and the indexer throws.
    /// </summary>
    public NewNode PopBestNode()
    {
        int lastIndex = nodelist.Count - 1;
        NewNode best = nodelist[lastIndex];
        nodelist.RemoveAt(lastIndex);
        return best;
    }
}

public partial class NewBehaviourScript : MonoBehaviour {
    int i = 0;
}
