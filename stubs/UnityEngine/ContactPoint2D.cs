// Stand-in for the Unity engine (UnityEngine): one point of a 2D contact, set by the host.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point;
    }
}
