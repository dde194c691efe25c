/*
 * Mutes or restores audioSource and swaps the on and off icons; the starting volume is saved at
 * Start for restoring.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource audioSource;
    public GameObject audioOn, audioOff;
    public float volume;

    void Start()
    {
        volume = audioSource.volume;
        EnableAudio();
    }

    public void DisableAudio()
    {
        audioSource.volume = 0;
        audioOn.SetActive(false);
        audioOff.SetActive(true);
    }

    public void EnableAudio()
    {
        audioSource.volume = volume;
        audioOn.SetActive(true);
        audioOff.SetActive(false);
    }
}
