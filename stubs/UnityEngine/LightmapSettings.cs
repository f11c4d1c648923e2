// Part of the Unity engine stand-in: LightmapSettings.
namespace UnityEngine
{
    public class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightmapsMode lightmapsMode;
        public static ColorSpace bakedColorSpace;
    }
}
