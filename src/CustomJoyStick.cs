using UnityEngine;

/// <summary>
/// The on-screen joystick on "CameraFollowPoint"; the pause and mission screens turn it off while
/// they show and back on when play resumes.
/// </summary>
public class CustomJoyStick : MonoBehaviour {
}
