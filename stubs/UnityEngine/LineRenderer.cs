// Part of the Unity engine stand-in: LineRenderer (Positions kept for the host to print).
using System.Collections.Generic;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        public List<Vector3> Positions = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (Positions.Count < count) Positions.Add(Vector3.zero);
            Positions.RemoveRange(count, Positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { Positions[index] = position; }
    }
}
