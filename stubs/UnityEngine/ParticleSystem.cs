// Stand-in for the Unity engine: ParticleSystem, as plain data. No particles.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
    }
}
