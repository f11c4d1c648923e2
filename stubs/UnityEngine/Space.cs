// Part of the Unity engine stand-in: Space.
namespace UnityEngine
{
    public enum Space { World, Self }
}
