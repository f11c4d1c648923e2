// Part of the Unity engine stand-in: LightmapData.
namespace UnityEngine
{
    public class LightmapData
    {
        public Texture2D lightmapFar;
        public Texture2D lightmapNear;
    }
}
