/*
 * Plays sound clips as one-shots through the AudioSource on the same GameObject, with one public
 * method per clip. Because PlayOneShot is used, clips can overlap instead of cutting each other
 * off. The source is fetched in Awake, so these methods work only after Awake has run.
 */
using UnityEngine;

public class AnimationSound : MonoBehaviour
{

    private AudioSource source;
    public AudioClip eatSound;
    public AudioClip screemSound;
    public AudioClip blinkSound;
    public AudioClip breathSound;
    public AudioClip bitSound;
    public AudioClip punchSound;
    public AudioClip negativeSound;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    public void PlayBlinkSound()
    {
        source.PlayOneShot(blinkSound);
    }

    public void PlayBitSound()
    {
        source.PlayOneShot(bitSound);
    }
    public void PlayPunchSound()
    {
        source.PlayOneShot(punchSound);
    }

    public void PlayBreathSound()
    {
        source.PlayOneShot(breathSound);
    }

    public void PlayEatSound()
    {
        source.PlayOneShot(eatSound);
    }

    public void PlayScreemSound()
    {
        source.PlayOneShot(screemSound);
    }

    public void PlayNegativeSound()
    {
        source.PlayOneShot(negativeSound);
    }
}
