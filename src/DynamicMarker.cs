using UnityEngine;

public class DynamicMarker : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scale ramps 0 to 1 and back every two seconds.
        float Value = Mathf.PingPong(Time.time, 1);
        this.transform.localScale = Vector3.one * Value;

    }
}
