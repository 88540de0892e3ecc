// Stand-in for the Unity engine (UnityEngine): a sound asset with a length and no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples;
        int frequency;

        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }
}
