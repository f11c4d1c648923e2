/*
 * Builds four textured GUIPlanes at wake-up, and on each left click toggles the active state of
 * every plane whose rectangle holds the cursor.
 */
using UnityEngine;

public class TestGUI : MonoBehaviour {
	public Texture2D tex;
	GUIPlanes btn;
	GUIPlanes btn1;
	GUIPlanes btn2;
	GUIPlanes btn3;

	void Awake () {
		GUIPlanes.Set(Camera.main, "test");
		btn = new GUIPlanes("btn",new Rect(50,100,97,275),tex, 0, true);
		btn1 = new GUIPlanes("btn1",new Rect(250,100,100,400), tex, 0, true);
		btn2 = new GUIPlanes("btn2",new Rect(60,400,97,175),tex, 0, true);
		btn3 = new GUIPlanes("btn3",new Rect(10,10,1000,50),tex, 0, true);
		GUIPlanes.PackAndCompress();
	}


	void Start () {
	
	}
	

	void Update () {
	
		if (AIS.InputX.GetMouseButtonDown(0)) {
			Vector2 mPos = AIS.InputX.mousePosition;
			// This flips y from bottom-left to top-left origin, so y=100 on a 768-high screen
			// becomes 668.
			mPos.y = Screen.height - mPos.y;

			// The checks are independent, so overlapping rectangles would all toggle.
			if (btn.rect.Contains(mPos)) {
				btn.SetActive(!btn.isActive);
			}
			if (btn1.rect.Contains(mPos)) {
				btn1.SetActive(!btn1.isActive);
			}
			if (btn2.rect.Contains(mPos)) {
				btn2.SetActive(!btn2.isActive);
			}
			if (btn3.rect.Contains(mPos)) {
				btn3.SetActive(!btn3.isActive);
			}
		}
	}
}
