// Stand-in for the Unity engine (UnityEngine): a material, holding only its colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }
}
