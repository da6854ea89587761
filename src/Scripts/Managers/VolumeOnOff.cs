/*
 * Plays interface sounds and other clips through one AudioSource, reached by the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolumeOnOff : MonoBehaviour
{
    public static VolumeOnOff instance;

    public AudioSource audioSource;
    public List<AudioClip> soundClips;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySound(string clipName)
    {
        // Looks the clip up by name and plays it over anything already playing.
        audioSource.PlayOneShot(soundClips.Find(x => x.name == clipName));
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void StopSound()
    {
        audioSource.Stop();
    }
}
