// Stand-in for the Unity engine (UnityEngine): a circle collider.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // The radius grows with the larger scale axis, as in Unity.
        internal override bool OverlapsCircle(Vector2 point, float r)
        {
            Vector3 s = transform.lossyScale;
            float reach = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)) + r;
            return (Centre - point).sqrMagnitude <= reach * reach;
        }
    }
}
