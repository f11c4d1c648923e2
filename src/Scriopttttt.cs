/*
 * In the editor, setting ChangeTexture copies this object's parent, world position, rotation and
 * local scale onto Target once and then clears the flag.
 */
using UnityEngine;

public class Scriopttttt : MonoBehaviour {


	public Transform Target;
	public bool ChangeTexture=false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


    void OnDrawGizmos()
    {
        if (ChangeTexture == true)
        {
            // The parent is assigned first. Because both objects then share a parent, copying
            // localScale gives Target the same size.
            Target.parent = transform.parent;
            Target.position = transform.position;
            Target.eulerAngles = transform.eulerAngles;
            Target.localScale = transform.localScale;
            ChangeTexture = false;
        }
    }
}
