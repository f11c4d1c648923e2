/*
 * Turns AIS.InputX input off while this component is enabled and back on when it is disabled.
 */
using UnityEngine;

public class InputMngr : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        AIS.InputX.enabled = false;
    }
    void OnDisable()
    {
        AIS.InputX.enabled = true;
    }
}
