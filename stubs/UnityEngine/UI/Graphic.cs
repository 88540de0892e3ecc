// Stand-in for the Unity engine (UnityEngine.UI): base of the drawn UI components, as state only.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
}
