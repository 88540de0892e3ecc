// Stand-in for the Unity engine (UnityEngine): an axis-aligned box collider.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // Closest point of the box to the circle's centre, then a distance test.
        internal override bool OverlapsCircle(Vector2 point, float r)
        {
            Vector3 s = transform.lossyScale;
            float hx = size.x * Mathf.Abs(s.x) / 2f, hy = size.y * Mathf.Abs(s.y) / 2f;
            Vector2 c = Centre;
            Vector2 closest = new Vector2(Mathf.Clamp(point.x, c.x - hx, c.x + hx), Mathf.Clamp(point.y, c.y - hy, c.y + hy));
            return (closest - point).sqrMagnitude <= r * r;
        }
    }
}
