/*
 * Plays one-shot sounds by cloning an AudioSource prefab at a position and destroying the clone
 * once its clip has finished at the given pitch. Awake registers the first instance as the static
 * instance, and later instances leave it unchanged. Boostsound keeps the latest clone so that
 * Stopboostclip can stop it early.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [SerializeField]
    private AudioSource soundfxobject;
    private AudioSource boostsound;

    private void Awake()
    {
        if(instance == null)
        instance = this; 
    
    }

    public void PlaySound(AudioClip clip, Transform transform, float volume, float pitch)
    {
        AudioSource audioSource = Instantiate(soundfxobject, transform.position, Quaternion.identity);

        audioSource.clip = clip;
        audioSource.volume= volume;
        
        audioSource.pitch= pitch;
        audioSource.Play();

        // The length is divided by the absolute pitch because a higher pitch plays the clip
        // faster; a 2 s clip at pitch 2 lasts 1 s.
        float clipLength = audioSource.clip.length / Mathf.Abs(pitch);
        Destroy(audioSource.gameObject, clipLength);

    }

    public void Boostsound(AudioClip clip, Transform transform, float volume, float pitch)
    {
        boostsound = Instantiate(soundfxobject, transform.position, Quaternion.identity);

        boostsound.clip = clip;
        boostsound.volume = volume;
        boostsound.pitch = pitch;

        float clipLength = boostsound.clip.length / Mathf.Abs(pitch);
        if (boostsound.isPlaying == false)
        {
            boostsound.Play();
        }
        Destroy(boostsound.gameObject, clipLength);
    }

    public void Stopboostclip()
    {
        // A destroyed clone compares equal to null under Unity's overload, so calling this after
        // the clip has expired does nothing.
        if (boostsound != null)
        {
            boostsound.Stop();
        }
    }

}
