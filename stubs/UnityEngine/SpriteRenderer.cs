// Stand-in for the Unity engine (UnityEngine): a sprite renderer as state only.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }
}
