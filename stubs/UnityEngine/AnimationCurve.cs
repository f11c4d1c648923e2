// Part of the Unity engine stand-in: AnimationCurve (only declared by the scripts).
namespace UnityEngine
{
    public class AnimationCurve
    {
    }
}
