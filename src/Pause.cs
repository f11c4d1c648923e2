/*
 * Raycasts from this object's camera on each press, and on hitting a collider named BG within 100
 * units freezes time, disables the joystick and hands control to PauseScreen, which reverses this
 * on Close.
 */
using UnityEngine;
using AIS;

public class Pause : MonoBehaviour 
{
	PauseScreen pauseScr;
  [HideInInspector]
	public CustomJoyStick customJtstk;
	// Use this for initialization
	void Start () 
	{
		pauseScr = GetComponent<PauseScreen>();
		pauseScr.enabled = false;
    customJtstk = GameObject.Find("CameraFollowPoint").GetComponent<CustomJoyStick>();
	}
	// Update is called once per frame
	void Update () 
	{
		if(InputX.GetMouseButtonDown(0))
		{
			Vector2 pos = InputX.mousePosition;
      CustomDebug.Log("At pause Screeen something's clicking ");
			RaycastHit hit;
			if(Physics.Raycast(GetComponent<Camera>().ScreenPointToRay(new Vector3(pos.x,pos.y)),out hit,100.0f))
			{
				if(hit.collider.name == "BG")
				{
          Time.timeScale = 0.00f;
          customJtstk.enabled = false;
          pauseScr.enabled    = true;
          this.enabled        = false;
				}
			}
		}
	}
}
