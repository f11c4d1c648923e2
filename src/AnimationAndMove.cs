/*
 * Keeps the walk clip looping and, after animation each frame, turns the object found by the name
 * "spline" further about its local X axis.
 */
using UnityEngine;

public class AnimationAndMove : MonoBehaviour
{
    public GameObject Spline;

    void Start()
    {
        Spline = GameObject.Find("spline");
        LastRotation = Spline.transform.localEulerAngles;
    }

    void Update()
    {
        
    }
    Vector3 LastRotation;
    void LateUpdate()
    {
        if (!GetComponent<Animation>().isPlaying)
        {
            GetComponent<Animation>().Play("W_R_Walk_F");
        }
        // One degree per rendered frame, so the turning speed depends on frame rate.
        LastRotation.x++;
        Spline.transform.localEulerAngles = LastRotation;
    }
}
