// Stand-in for the Unity engine (UnityEngine.SceneManagement): loads the scenes the host registered.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the load completes at the start of the next frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
    }
}
