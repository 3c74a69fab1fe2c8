/*
 * Plays one-shot effect clips on the effects source and mutes or unmutes the music and effects
 * sources together, so one setting controls all sound.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    /// <summary>
    /// Awake stores this component here, and each later Awake replaces it; callers get null before
    /// any SoundManager has woken.
    /// </summary>
    public static SoundManager Instance
    {
        get { return instance; }
    }

    public AudioSource soundSource;
    public AudioSource musicSource;
    public AudioClip buttonSound;
    public AudioClip BackGroundSound;
    public AudioClip BottleCrashSound;
    public AudioClip TruckCarSound;
    public AudioClip MusicSound;
    void Start()
    {
        Debug.Log("MyName " + this.gameObject.name);
    }
    public void PlayButtonSound()
    {
        soundSource.PlayOneShot(buttonSound);
    }
    public void PlayBottleCrashSound()
    {
        soundSource.PlayOneShot(BottleCrashSound);
    }
    public void PlayAgainstCarSound() 
    {
        soundSource.PlayOneShot(TruckCarSound);
    }
    void Awake()
    {
        instance=this;
    }
    public void OnMusic()
    {
        musicSource.mute = false;
        soundSource.mute=false;
    }
    public void Offmusic()
    {
        musicSource.mute = true;
        soundSource.mute = true;    
    }
}
