// Part of the Unity engine stand-in: AnimationClip.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }
}
