// Part of the Unity engine stand-in: ParticleEmitter (legacy particles; nothing is drawn).
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit;
    }
}
