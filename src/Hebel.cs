/*
 * Toggles the LightSoftOn on kroetenlicht, plays the source's own clip if it is idle and, two
 * seconds later, plays Gruselsound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Hebel : MonoBehaviour {

    public AudioClip Gruselsound;
    public AudioClip Metallschaben;
    public AudioSource audio;
    public Light kroetenlicht;
    public GameObject WaechterKroete;
    
    void PlayErwachenSound()
    {
        audio.PlayOneShot(Gruselsound);
    }
    public void erwachet()
    {
        kroetenlicht.GetComponent<LightSoftOn>().toggle();
        Invoke("PlayErwachenSound", 2f);
        // Does not restart the clip while an earlier call is still playing it.
        if (!audio.isPlaying)
        {
            audio.Play();
        }
        
    }

}
