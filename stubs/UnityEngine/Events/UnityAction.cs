// Stand-in for the Unity engine (UnityEngine.Events): a listener with no argument.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
