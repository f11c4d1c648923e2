/*
 * Runs a grid search from this object's position toward DestinationTransform and draws the
 * resulting chain of nodes with a LineRenderer. Each step moves a fixed Quanta along x and z, and
 * also along y when is3D is set. Start seeds the open list with one root Node and calls Process,
 * which expands one node, reschedules itself after SearchDelay and queues CallPerSession Process2
 * calls that expand further nodes. Nodes are chosen by comparing a few random open entries instead
 * of scanning all of them. AddNode stops the search once a new node has a clear line to the
 * destination, and ShowPath then follows Parent links back to the root.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One grid cell in the search: G counts steps from the root, H is the Manhattan distance to the
/// destination in grid steps, and Score is their sum.
/// </summary>
public class Node
{
    public Vector3 position;
    public float G, H;
    public float Score;
    public Node Parent;
    Vector3 Destination;
    float Quanta;

    public Node(Vector3 loc, Node _Parent, Vector3 _Destination,float _Quanta)
    {
        position = loc;
        Parent = _Parent;
        Destination = _Destination;
        Quanta = _Quanta;
        if (Parent == null)
        {
            G = 0;
        }
        else
        {
            // Each step costs 1 whatever Quanta is, so G is a step count, not a world distance.
            G = Parent.G + 1;
        }

        // Example: position (0,0,0), destination (9,0,6) and Quanta 3 give H = 3 + 2 = 5. The y
        // axis is ignored even in a 3D search.
        H = Mathf.Abs((position.x - Destination.x) / Quanta) + Mathf.Abs((position.z - Destination.z) / Quanta);
        Score = G + H;
    }

    public bool PathFound()
    {
        // A node counts as a goal as soon as no collider lies between it and the destination, not
        // only when it reaches the destination cell.
        if (Physics.Linecast(position, Destination))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}

public class AStarAlgorithm : MonoBehaviour {
    public BoxCollider SearchBoundMesh;
    public List<Node> OpenSet = new List<Node>();
    public HashSet<Vector3> ClosedSet = new HashSet<Vector3>();
    public Transform DestinationTransform;

    Vector3 Destination;
   
    Bounds SearchBounds;

    public bool PathFound = false;
    public bool is3D = false;

    public int CallPerSession=3;

    Node start;
    Node FinalNode;

    public float Quanta = 3f;
    public float QuantaScale = 2f;
    
    public float SearchDelay = 0.07f;
    public int ClosedSetLimit = 50;
    public int IterationCount = 3;
    public GameObject CurrentNode;

    public LineRenderer l;
	// Use this for initialization
	void Start () {
        Destination = DestinationTransform.position;
        SearchBounds = SearchBoundMesh.bounds;
        CurrentNode=new GameObject("CurrentNode");
        
        start=new Node(transform.position,null,Destination,Quanta);
        OpenSet.Add(start);
        Process();
	}




    /// <summary>
    /// Returns -1 on an empty list. Otherwise it samples up to IterationCount random indices, which
    /// may repeat, and keeps the lowest Score. With IterationCount 3 and 10 open nodes, it compares
    /// three random picks rather than all ten.
    /// </summary>
    int GetBestNodeIndexFromOpenList()
    {
        int Count = OpenSet.Count;
        if (Count == 0)
        {
            return -1;
        }

        int Index = UnityEngine.Random.Range(0, Count);
        float bestscore = OpenSet[Index].Score;

        
        int limit = Math.Min(IterationCount, Count);
        
        for (int i = 1; i < limit; i++)
        {
            int CurrentIndex = UnityEngine.Random.Range(0, Count);
            float CurrentScore = OpenSet[CurrentIndex].Score;
            if (CurrentScore < bestscore)
            {
                bestscore = CurrentScore;
                Index = CurrentIndex;
            }
        }

        return Index;
    }

    /// <summary>
    /// Scans the whole list for the lowest Score, and ties keep the earliest index. Returns null
    /// when the list is empty.
    /// </summary>
    Node GetBestNodeFromOpenList()
    {
        
        if (OpenSet.Count == 0)
        {
            return null;
        }

        float bestscore = OpenSet[0].Score;
        int index=0;
        for (int i = 0; i < OpenSet.Count; i++)
        {
            float score = OpenSet[i].Score;
            if (score < bestscore)
            {
                index = i;
                bestscore = score;
            }
        }
        return OpenSet[index];
    }


    /// <summary>
    /// The integer Range excludes its maximum, so Quanta 3 and QuantaScale 2 yield 3, 4 or 5.
    /// </summary>
    int RandomQuanta()
    {
        return UnityEngine.Random.Range((int)Quanta, (int)(Quanta * QuantaScale));
    }

    /// <summary>
    /// Expands one node the same way as Process but schedules nothing, so it runs exactly once per
    /// Invoke.
    /// </summary>
    void Process2()
    {
        
        int index = GetBestNodeIndexFromOpenList();
        if (index == -1||PathFound==true)
        {
            return;
        }
        Node current = OpenSet[index];
     
        Vector3 up = current.position;
        up.z += Quanta;
        Vector3 down = current.position;
        down.z -= Quanta;
        Vector3 left = current.position;
        left.x -= Quanta;
        Vector3 right = current.position;
        right.x += Quanta;

        // Marking the cell closed keeps later expansions from queuing it again. Cells already
        // waiting in OpenSet are not checked, so the same position can be queued more than once.
        OpenSet.RemoveAt(index);
        ClosedSet.Add(current.position);

        AddNode(current, up);
        AddNode(current, down);
        AddNode(current, right);
        AddNode(current, left);
        if (is3D)
        {
            Vector3 top = current.position;
            top.y += Quanta;
            Vector3 bottom = current.position;
            bottom.y -= Quanta;
            AddNode(current, top);
            AddNode(current, bottom);
        }



    }
	void Process() {

       int index = GetBestNodeIndexFromOpenList();
        if (index == -1 || PathFound == true)
        {
            return;
        }
        Node current=OpenSet[index];


        Vector3 up = current.position;
        float Q = RandomQuanta();
        up.z += Quanta;
        Vector3 down = current.position;
        down.z -= Quanta;
        Vector3 left = current.position;
        left.x -= Quanta;
        Vector3 right = current.position;
        right.x += Quanta;

        OpenSet.RemoveAt(index);
        ClosedSet.Add(current.position);
        
        AddNode(current, up);
        AddNode(current, down);
        AddNode(current,right);
        AddNode(current, left);
        if (is3D)
        {
            Vector3 top = current.position;
            top.y += Quanta;
            Vector3 bottom = current.position;
            bottom.y -= Quanta;
            AddNode(current, top);
            AddNode(current, bottom);
        }

        // This Invoke keeps the loop running each SearchDelay until the open list is empty or
        // PathFound is set; either case hits the early return above and ends the chain.
        Invoke("Process", SearchDelay);

        // Each cycle queues Process2 at 0, SearchDelay, 2*SearchDelay and so on. With
        // CallPerSession 3 and SearchDelay 0.07, these fire at 0, 0.07 and 0.14 seconds.
        for (int i = 0; i < CallPerSession; i++)
        {
            float Delay = SearchDelay * i; 
            Invoke("Process2", Delay);
        }
	}
    /// <summary>
    /// A neighbour is queued only if it lies inside the search box, has not been expanded, and no
    /// collider blocks the straight line from its parent. The first queued node with a clear line
    /// to Destination ends the search.
    /// </summary>
    void AddNode(Node parent, Vector3 pos)
    {
        
        if (SearchBounds.Contains(pos))
        {
            if(ClosedSet.Contains(pos)==false)
            {
                if (Physics.Linecast(parent.position, pos) == false)
                {
                    Node node = new Node(pos, parent, Destination, Quanta);
                    OpenSet.Add(node);
                    if (node.PathFound())
                    {
                        FinalNode = node;
                        PathFound = true;
                        // ShowPath runs right away, and the caller then goes on adding its
                        // remaining neighbours.
                        ShowPath();
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// The points are listed as Destination, then FinalNode, then each parent back to the root. The
    /// do-while reads FinalNode.Parent before any null check; this holds because AddNode always
    /// passes a non-null parent.
    /// </summary>
    void ShowPath()
    {
        List<Vector3> FinalPath = new List<Vector3>();
        Node previous_node = FinalNode.Parent;
       FinalPath.Add(Destination);
       FinalPath.Add(FinalNode.position);
        do
        {
            FinalPath.Add(previous_node.position);
            previous_node = previous_node.Parent;
        }
        while (previous_node!=null);

        // The vertex count is set first so that each SetPosition index below is in range.
        l.SetVertexCount(FinalPath.Count);

        int count=0;
        foreach (var x in FinalPath)
        {
            l.SetPosition(count, x);
            count++;
        }
    }
    
	// Update is called once per frame
	void Update () {
	
	}
}
