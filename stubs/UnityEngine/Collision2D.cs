// Stand-in for the Unity engine (UnityEngine): a 2D contact, built by the host and sent with SendMessage.
namespace UnityEngine
{
    public class Collision2D
    {
        // The other object's collider; gameObject and transform come from it.
        public Collider2D collider;
        public ContactPoint2D[] contacts = new ContactPoint2D[0];
        public Vector2 relativeVelocity;

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
