// Stand-in for the Unity engine (UnityEngine): a renderer as state only; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material ownMaterial;

        // Made on first use, so a copy made before that gets its own.
        public Material material
        {
            get => ownMaterial ?? (ownMaterial = new Material());
            set => ownMaterial = value;
        }
    }
}
