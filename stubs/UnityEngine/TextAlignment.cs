// Part of the Unity engine stand-in: TextAlignment.
namespace UnityEngine
{
    public enum TextAlignment { Left, Center, Right }
}
