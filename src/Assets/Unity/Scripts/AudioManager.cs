using UnityEngine;

/// <summary>
/// Plays the playlist in a loop. The playlist must hold at least one clip, because Start reads
/// index 0.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField] AudioClip[] playlist;
    private AudioSource audioSource;
    private int musicIndex = 0;

    void Start()
    {
        // Start playing the first song from the array
        audioSource.clip = playlist[0];
        audioSource.Play();
    }

    private void Awake()
    {
        // Awake runs before Start, so the source is ready before the first clip plays.
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Any non-playing state, including a pause, moves on to the next clip.
        if (!audioSource.isPlaying)
        {
            PlayNextSong();
        }
    }

    private void PlayNextSong()
    {
        // Circle around the array of songs
        musicIndex = (musicIndex + 1) % playlist.Length;

        // Play the song selected 
        audioSource.clip = playlist[musicIndex];
        audioSource.Play();
    }
}
