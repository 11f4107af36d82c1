/*
 * Keeps one singleton audio player that looks clips up by name in the audios list. It plays them
 * either as one-shot effects or as the looping background track, all on a single AudioSource.
 * Unknown names are ignored for effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

    public static AudioManager instance;
    public List<AudioClip> audios = new List<AudioClip>();
    public AudioSource audioSource;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        if (!audioSource)
        {
            // Falls back to an AudioSource on the same object if none was assigned.
            audioSource = this.GetComponent<AudioSource>();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayAudioEffect(string name)
    {
        AudioClip clip = GetAudioClip(name);
        if (clip)
        {
            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Linear search that returns the first clip whose name matches exactly, or null.
    /// </summary>
    public AudioClip GetAudioClip(string name)
    {
        foreach (AudioClip audio in audios)
        {
            if (audio.name == name)
            {
                return audio;
            }
        }
        return null;
    }

    public void PlayBGM(string name)
    {
        AudioClip clip = GetAudioClip(name);
        // If the name isn't found, the clip already assigned plays instead.
        if (clip)
        {
            audioSource.clip = clip;
        }
        audioSource.Play();
        audioSource.loop = true;
    }

    public void Play()
    {
        audioSource.Play();
    }

    public void Stop()
    {
        audioSource.Stop();
    }
}
