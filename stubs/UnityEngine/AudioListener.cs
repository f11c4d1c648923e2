// Part of the Unity engine stand-in: AudioListener.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }
}
