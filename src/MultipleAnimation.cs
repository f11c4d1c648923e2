/*
 * Keeps the run clip looping and, after animation each frame, turns the object named "spline" to
 * face the world point (100,100,100).
 */
using UnityEngine;

public class MultipleAnimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Spline = GameObject.Find("spline").transform;
    }

    // Update is called once per frame
    Transform Spline;
    public string Run = "W_R_Run_F";
    public string Reload = "Reload";
    void Update()
    {
        if (!GetComponent<Animation>().IsPlaying(Run))
        {
            GetComponent<Animation>().Play(Run);
        }
    }

    void LateUpdate()
    {
        // Running in LateUpdate lets this rotation replace the pose the animation set this frame.
        Spline.LookAt(new Vector3(100,100,100));
    }
}
