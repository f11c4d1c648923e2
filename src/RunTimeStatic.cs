using UnityEngine;

public class RunTimeStatic : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Awake marks the object static before any Start runs.
    /// </summary>
    void Awake()
    {
        gameObject.isStatic = true;
    }
}
