// Part of the Unity engine stand-in: MeshFilter (mesh is the filter's own copy, made on first access).
using System;

namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] bool ownMesh;

        public Mesh mesh
        {
            get
            {
                if (!ownMesh && sharedMesh != null)
                {
                    Mesh m = new Mesh();
                    m.name = sharedMesh.name + " Instance";
                    m.vertices = sharedMesh.vertices;
                    m.uv = sharedMesh.uv;
                    sharedMesh = m;
                }
                ownMesh = true;
                return sharedMesh;
            }
            set { sharedMesh = value; ownMesh = true; }
        }
    }
}
