// Stand-in for the Unity engine (UnityEngine): a 2D collider as state; Physics2D reads its shape.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // Centre of the shape in world space.
        internal Vector2 Centre => (Vector2)transform.position + offset;

        internal virtual bool OverlapsCircle(Vector2 point, float radius) => false;
    }
}
