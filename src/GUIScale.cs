using UnityEngine;

public class GUIScale : MonoBehaviour
{
    Rect ButtonRect;
    float Aspect; //The width to height ratio of the current screen size

    void Start()
    {
        ReSize();
    }

    /// <summary>
    /// orthographicSize is set to width/Aspect, which equals the screen height, e.g. 768 at
    /// 1024x768.
    /// </summary>
    void ReSize()
    {
        Aspect = (float)Screen.width / (float)Screen.height;
        Camera.main.orthographicSize = Screen.width / Aspect;

        float xFactor = (Screen.width / 1024.0f); //rescale ratio in x-coordinates (full screen is 1024)
        float yFactor = (Screen.height / 768.0f); //rescale ratio in y-coordinates (full screen is 768)
        // At 1024x768 this gives (10, 10, 97, 475) in pixels.
        ButtonRect = new Rect(10.0f * xFactor, 10.0f * yFactor, 97.0f * xFactor, 475.0f * yFactor);
        // GUI rects count y from the top, screen points from the bottom, so y is flipped; 10 is
        // the depth from the camera.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(ButtonRect.center.x, Screen.height - ButtonRect.center.y, 10));
        Vector3 NewScale = Vector3.one;
        NewScale.x = ButtonRect.width * 2;
        NewScale.z = ButtonRect.height * 2;
        transform.localScale = NewScale;
    }

    void OnGUI()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
