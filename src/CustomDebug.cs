/*
 * Passes a message to Unity's console log unchanged.
 */
using UnityEngine;

public static class CustomDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}
