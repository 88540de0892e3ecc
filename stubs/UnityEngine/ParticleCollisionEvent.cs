// Stand-in for the Unity engine (UnityEngine): where a particle hit something.
namespace UnityEngine
{
    public struct ParticleCollisionEvent
    {
        public Vector3 intersection;
    }
}
