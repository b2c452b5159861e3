using UnityEngine;

/// <summary>
/// The frog band: playSound(int) plays that song on the band's AudioSource.
/// </summary>
public class MusikFrosch : MonoBehaviour
{
    public AudioClip[] songs;
    private AudioSource audio;

    private void Awake()
    {
        audio = GetComponent<AudioSource>();
    }

    public void playSound(int index)
    {
        audio.clip = songs[index];
        audio.Play();
    }
}
