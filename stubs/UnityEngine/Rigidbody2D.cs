// Stand-in for the Unity engine (UnityEngine): a 2D body as state only; nothing simulates it.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;
        public float gravityScale = 1f;
        public bool freezeRotation;

        // A force acts over one fixed step.
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }
}
