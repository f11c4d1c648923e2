// Part of the Unity engine stand-in: LightmapsMode.
namespace UnityEngine
{
    public enum LightmapsMode { NonDirectional, CombinedDirectional, SeparateDirectional }
}
