/*
 * Covers the screen with the help texture while enabled, and on a mouse press more than two
 * seconds after being enabled hands control back to the SetupMenu on the same object.
 */
using UnityEngine;
using AIS;
public class HelpScreen : MonoBehaviour 
{
	[SerializeField]
	public Texture2D HelpScreenTex;

  SetupMenu stupMenu;
	Rect CloseRect;
  float TimeEnabled;
	// Use this for initialization

	void Start () 
	{
    stupMenu = GetComponent<SetupMenu>();
    // Starts disabled; OnEnable restarts the two-second delay each time.
    enabled = false;
	}
  void OnEnable()
  {
    TimeEnabled = Time.time;
  }
	// Update is called once per frame
	void Update () 
	{
		if(InputX.GetMouseButton(0) && Time.time - TimeEnabled > 2.0f)
		{
        enabled = false;
        stupMenu.enabled = true;
		}
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect
						(
							0,
							0,
							Screen.width,
							Screen.height
						),HelpScreenTex);
	}
}
