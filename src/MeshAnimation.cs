using UnityEngine;

public class MeshAnimation : MonoBehaviour 
{
	Mesh MyMesh;

	public GameObject ExplosionObject;
	// Use this for initialization
	void Start () 
	{
		MyMesh = GetComponent<MeshFilter>().mesh;
		Invoke("ExplodeEffect",5.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ExplodeEffect()
	{
		Vector3 ExplosionPos = transform.InverseTransformPoint(ExplosionObject.transform.position);
		Vector3[] Verts      = MyMesh.vertices;
		for(int i = 0 ; i < Verts.Length ; i++)
		{
			// Each vertex moves 5 units along the direction away from ExplosionObject; a vertex at
			// exactly that position gives a zero distance and a NaN result. Both are in the mesh's
			// local space.
			Verts[i] = Verts[i] + (Verts[i] - ExplosionPos) / Vector3.Distance(ExplosionPos,Verts[i]) * 5.0f;
		}
		MyMesh.vertices = Verts;
	}
}
