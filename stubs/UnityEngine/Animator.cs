// Stand-in for the Unity engine (UnityEngine): an animator that keeps its parameters and plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Made on first use, so copies of a prefab do not share them. A trigger is a bool until reset.
        Dictionary<string, bool> bools;
        Dictionary<string, float> floats;
        Dictionary<string, int> ints;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out bool v) && v;

        public void SetFloat(string name, float value) => (floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => floats != null && floats.TryGetValue(name, out float v) ? v : 0f;

        public void SetInteger(string name, int value) => (ints ??= new Dictionary<string, int>())[name] = value;
        public int GetInteger(string name) => ints != null && ints.TryGetValue(name, out int v) ? v : 0;

        public void SetTrigger(string name) => SetBool(name, true);
        public void ResetTrigger(string name) => SetBool(name, false);
    }
}
