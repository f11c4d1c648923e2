/*
 * Keeps a static name-to-object registry of GUI groups, emptied in Awake so that entries from a
 * previous scene do not linger.
 */
using UnityEngine;
using System.Collections.Generic;
public class GUIManager : MonoBehaviour {

	
	public static Dictionary<string, GameObject> AllGUIGroup = new Dictionary<string, GameObject>();
	
	
	[HideInInspector]
	
	public GameObject ThePlane;
	
	
	void Awake ()
	{
		
		AllGUIGroup.Clear();
		
		
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
}
