// Stand-in for the Unity engine (UnityEngine): 2D queries over the colliders in the scene; no simulation.
namespace UnityEngine
{
    public static class Physics2D
    {
        // The first enabled collider on an active object, in the mask, whose shape meets the circle.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
            {
                if (col.enabled && (layerMask & (1 << col.gameObject.layer)) != 0 && col.OverlapsCircle(point, radius))
                    return col;
            }
            return null;
        }
    }
}
