using UnityEngine;

public class FrameRateCamera : MonoBehaviour {

	
	
	
	public float FrameRate;
	
	
	public float Delay;
	
	// Use this for initialization
	void Awake () {
		
		// Both the camera and Delay depend on FrameRate; zero makes Delay infinite and the camera
		// never renders.
		Delay = 1f/FrameRate;
		
		
		
	}
	
	void Start ()
	{		
		
		
		
		
		
		
	}
	
	
	float Elapse = 0;
	
	// Update is called once per frame
	void Update () 
	{
		
		// Camera is enabled only on the frame a Delay period passes, e.g. 20 gives one render per
		// 0.05 s.
		if(Time.time - Elapse >= Delay)
		{
			
			Elapse = Time.time;
			
			
			
			GetComponent<Camera>().enabled = true;
		}
		
		else
		{
			GetComponent<Camera>().enabled = false;
		}
		
		
		
		
	}
}
