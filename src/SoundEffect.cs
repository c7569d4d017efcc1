/*
 * Pairs an audio source with a clip so that Play fires the clip with PlayOneShot without cutting
 * off earlier sounds.
 */
using UnityEngine;

public class SoundEffect
{
    AudioSource audioSource;
    AudioClip sound_Clip;

    public SoundEffect(AudioSource audiosouce, AudioClip clip)
    {
        this.audioSource = audiosouce;
        this.sound_Clip = clip;
    }

    public void Play()
    {
        audioSource.PlayOneShot(sound_Clip);
    }
}
