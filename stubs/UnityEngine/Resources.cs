// Stand-in for the Unity engine (UnityEngine): loads what the host registered with Engine.RegisterResource.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object asset) ? asset : null;
    }
}
