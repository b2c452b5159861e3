/*
 * Plays ambient animal sounds in one of two modes chosen by geier. toggleSound pauses or resumes
 * the source at a random low volume. It waits within ZeitTierelaut while playing and within
 * ZeitTiereleise while paused. toggleSound1 plays a random clip at a volume around the starting
 * one, and after each clip it waits within ZeitTiereleise.
 */
using UnityEngine;

public class Grillenzirpen : MonoBehaviour
{
    public AudioSource audio;
    public AudioClip[] tiersounds;
    public Vector2 Startdelay;
    public Vector2 ZeitTierelaut;
    public Vector2 ZeitTiereleise;
    public bool geier;
    float volume;

    void Start()
    {
        if (geier)
        {
            Invoke("toggleSound", Random.Range(Startdelay.x, Startdelay.y));
        }
        else
        {
            Invoke("toggleSound1", Random.Range(Startdelay.x, Startdelay.y));
        }
        // The starting volume is read before the first scheduled call overwrites audio.volume.
        volume = audio.volume;
    }

    private void toggleSound()
    {
        audio.volume = Random.Range(0.02f, 0.15f);
        if (audio.isPlaying)
        {
            audio.Pause();
        }
        else
        {
            audio.Play();
        }
        if (audio.isPlaying)
        {
            Invoke("toggleSound", Random.Range(ZeitTierelaut.x, ZeitTierelaut.y));
        }
        else
        {
            Invoke("toggleSound", Random.Range(ZeitTiereleise.x, ZeitTiereleise.y));
        }
    }

    private void toggleSound1()
    {
        audio.volume = Random.Range(0.3f, 0.6f);
        // The scale is the starting volume ±0.3, so a starting 0.5 gives 0.2..0.8, and that is
        // multiplied by the source volume of 0.3..0.6 set just before.
        audio.PlayOneShot(tiersounds[Random.Range(0, tiersounds.Length)], Random.Range(volume - 0.3f, volume + 0.3f));
        Invoke("toggleSound1", Random.Range(ZeitTiereleise.x, ZeitTiereleise.y));
    }
}
