// Part of the Unity engine stand-in: Time (the host advances it).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }
}
