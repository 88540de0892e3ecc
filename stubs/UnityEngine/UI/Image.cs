// Stand-in for the Unity engine (UnityEngine.UI): a UI image as state only.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
