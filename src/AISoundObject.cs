/*
 * This holds serializable sound settings. Init adds an AudioSource to the owning object and sets
 * its clip, volume and rolloff, and Play starts it. Init must run before Play, and nothing is
 * created or played while no clip is assigned.
 */
using UnityEngine;

[System.Serializable]
public class AISoundObject
{

    [SerializeField]
    public AudioClip soundfile;

    [SerializeField]
    public AudioRolloffMode audioRolloffMode;

    [SerializeField]
    public float soundVolume = 1f;

    AudioSource audioSource;

    [HideInInspector]
    public GameObject gameObject;

    public void Play()
    {
        if (soundfile != null)
        {
            audioSource.Play();
        }
    }

    public void Init(GameObject parentObject)
    {
        gameObject = parentObject;
        Init();
    }

    public void Init()
    {
        if (soundfile != null)
        {
            audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
            audioSource.clip = soundfile;
            audioSource.loop = false;
            audioSource.volume = soundVolume;
            audioSource.playOnAwake = false;
            audioSource.rolloffMode = audioRolloffMode;
        }
    }

}
