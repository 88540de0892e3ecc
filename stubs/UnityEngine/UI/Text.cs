// Stand-in for the Unity engine (UnityEngine.UI): a UI text as state only.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
