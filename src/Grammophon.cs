/*
 * Plays an assigned audio source and raises EndPlay once the clip's length has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Grammophon : MonoBehaviour {

    public AudioSource audio;
    public UnityEvent EndPlay;
    public void Play()
    {
        audio.Play();
        // The delay is measured in scaled game time.
        Invoke("ReenableGrammophon",audio.clip.length);
    }
    void ReenableGrammophon()
    {
        EndPlay.Invoke();
    }
}
