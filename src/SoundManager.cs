/*
 * Plays the music clip at one tenth volume and replays it whenever its length has elapsed; sound
 * effects play by index into sfxClips.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour
{
    public AudioClip[] sfxClips;
    public AudioClip musicClip;

    public AudioSource musicSource;
    public AudioSource sfxSource;

    float chrono;

    void Start()
    {
        PlayLoopMusic();
    }
    /// <summary>
    /// Also lets PlayLoopMusic be run from the Inspector's context menu.
    /// </summary>
    [ContextMenu("Play")]
    public void PlayLoopMusic()
    {
        chrono = musicClip.length;
        musicSource.PlayOneShot(musicClip, 0.1f);
    }

    void Update()
    {
        chrono -= Time.deltaTime;

        if (chrono <= 0) PlayLoopMusic();
    }

    public void PlayAudio(int audioNumber)
    {
        sfxSource.PlayOneShot(sfxClips[audioNumber]);
    }
}
