// Part of the Unity engine stand-in: AnimationState.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public AnimationClip clip;
        public float length { get { return clip.length; } }
    }
}
