using UnityEngine;

public class GUISprite
{
    float Aspect;
    Camera GUICamera;
    /// <summary>
    /// Factors are fixed at construction from a 1024x768 reference screen.
    /// </summary>
    float xFactor = Screen.width / 1024.0f; //rescale ratio in x-coordinates
    float yFactor = Screen.height / 768.0f; //rescale ratio in y-coordinates

    public static void SetUp(Camera guiCamera)
    {
    }
}
