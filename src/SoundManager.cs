/*
 * Plays lanceHitSound through the AudioSource on this object, reached through the static instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private AudioSource aSource;
    public static SoundManager instance;

    
    [Header("Audio Clips")]
    public AudioClip lanceHitSound;

    void Awake()
    {
        // Only the first SoundManager to wake becomes instance; later ones leave it unchanged.
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        aSource = GetComponent<AudioSource>();
    }

    public void playHitSound()
    {
        aSource.clip = lanceHitSound;
        aSource.Play();
    }
}
