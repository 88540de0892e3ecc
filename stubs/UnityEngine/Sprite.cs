// Stand-in for the Unity engine (UnityEngine): a sprite asset; the host makes them with new Sprite().
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
