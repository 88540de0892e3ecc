// Stand-in for the Unity engine (UnityEngine): a sound source as state only; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        bool playing;
        float playStart;

        public void Play()
        {
            playing = true;
            playStart = Time.unscaledTime;
        }

        public void Stop() => playing = false;

        // True after Play (with a clip) until Stop, or until a non-looping clip has run its length in unscaled time.
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - playStart < clip.length);
    }
}
