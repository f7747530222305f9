// Stand-in for the Unity engine's ParticleSystem: a marker component (no particles); its object's ParticleSystemRenderer keeps the draw order.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component { }
}
