// Stand-in for the Unity engine (UnityEngine.SceneManagement): a loaded scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        internal Scene(string name)
        {
            this.name = name;
        }
    }
}
