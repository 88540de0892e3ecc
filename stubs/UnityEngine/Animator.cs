// Stand-in for the Unity engine (UnityEngine): an animator that keeps its parameters and plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Made on first use, so copies of a prefab do not share them. A trigger reads as a bool.
        Dictionary<string, bool> bools;
        Dictionary<string, float> floats;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out bool v) && v;

        public void SetFloat(string name, float value) => (floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => floats != null && floats.TryGetValue(name, out float v) ? v : 0f;

        public void SetTrigger(string name) => SetBool(name, true);
    }
}
