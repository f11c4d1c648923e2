// Part of the Unity engine stand-in: Application (scene loading through the host).
namespace UnityEngine
{
    public static class Application
    {
        internal static string pendingLevel;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) { pendingLevel = name; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }
}
