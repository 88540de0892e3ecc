// Stand-in for the Unity engine (UnityEngine): a UI canvas as state only.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public string sortingLayerName = "Default";
    }
}
