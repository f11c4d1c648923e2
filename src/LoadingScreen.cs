/*
 * Loads the scene named in SceneName as soon as this object starts, so callers must set SceneName
 * first.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public static string SceneName;

    void Start()
    {
        Application.LoadLevel(SceneName);
    }
}
