// Stand-in for the Unity engine (UnityEngine): quitting and the save folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static event Action quitting;

        // Host may set it; by default a folder under the system's temporary folder.
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityStandIn");

        public static void Quit() => quitting?.Invoke();

        internal static void Clear() => quitting = null;
    }
}
