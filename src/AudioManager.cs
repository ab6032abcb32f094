/*
 * Keeps one audio player alive across scene loads and gives every listed sound its own
 * AudioSource, so any script can play a clip by name through the static instance.
 */
using UnityEngine;
using System;


public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    public static AudioManager instance;
    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy removes itself before adding any sources, which leaves the first
            // instance in charge.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        foreach( Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;

        }

    }

    private void Start()
    {
        Play("Theme");
    }

    public void Play(string name)
    {
        // Array.Find returns the first sound whose name matches exactly.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Play();

        
    }
}
