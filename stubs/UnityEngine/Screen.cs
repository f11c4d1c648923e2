// Part of the Unity engine stand-in: Screen (size set by the host or SetResolution).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { Host.SetScreenSize(width, height); }
    }
}
