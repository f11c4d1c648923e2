using System.IO;
using UnityEngine;

/// <summary>
/// Drives the engine stand-in the way a player would: frames at 30 per second, clicks and keys.
/// </summary>
public static class Drive
{
    /// <summary>Starts a scene afresh: the engine reset and PlayerPrefs in a new, empty file.</summary>
    public static void Load(string scene)
    {
        MenuScenes.Register();
        GameplayScene.Register();
        OtherScenes.Register();
        Host.Reset();
        Host.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
        File.Delete(Host.PlayerPrefsPath);
        Host.LoadScene(scene);
    }

    /// <summary>The object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        foreach (GameObject go in Host.AllGameObjects())
            if (go.name == name) return go;
        return null;
    }

    public static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
            Host.Step(1f / 30f);
    }

    /// <summary>Clicks at a screen point whose y counts from the top, as the menus' rects do.</summary>
    public static void Click(float x, float yFromTop)
    {
        Vector2 p = new Vector2(x, Screen.height - yFromTop);
        Host.PressMouse(0, p);
        Host.Step(1f / 30f);
        Host.ReleaseMouse(0, p);
        Host.Step(1f / 30f);
    }

    public static void Key(KeyCode key)
    {
        Host.PressKey(key);
        Host.Step(1f / 30f);
        Host.ReleaseKey(key);
        Host.Step(1f / 30f);
    }
}
