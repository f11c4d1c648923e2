// Part of the Unity engine stand-in: SendMessageOptions.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
