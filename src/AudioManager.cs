using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and sounds by clip name and holds their volumes across scene loads.
/// </summary>
public class AudioManager : KeptManager<AudioManager>
{
    public AudioClip[] audioClips;
    public AudioSource musicSource;
    public AudioSource soundSource;
    // Sources of other objects that follow the sound volume (PauseUI adds its own).
    public List<AudioSource> otherAudio = new List<AudioSource>();

    public float BGVolume
    {
        get { return musicSource.volume; }
        set { musicSource.volume = value; }
    }

    /// <summary>
    /// Setting it also sets every source in otherAudio that is still alive.
    /// </summary>
    public float ADVolume
    {
        get { return soundSource.volume; }
        set
        {
            soundSource.volume = value;
            foreach (AudioSource source in otherAudio)
            {
                if (source != null)
                {
                    source.volume = value;
                }
            }
        }
    }

    void Awake()
    {
        Keep();
    }

    public void PlayBGM(string name)
    {
        musicSource.clip = FindClip(name);
        musicSource.loop = true;
        musicSource.Play();
    }

    public void PlayAudio(string name)
    {
        soundSource.clip = FindClip(name);
        soundSource.loop = false;
        soundSource.Play();
    }

    AudioClip FindClip(string name)
    {
        foreach (AudioClip clip in audioClips)
        {
            if (clip.name == name)
            {
                return clip;
            }
        }
        return null;
    }
}
