/*
 * Toy toads start frozen at animator speed 0. startStopKroten uses technikBox.enabled as its state
 * and toggles between frozen and speed 1.2, switching the box and the audio source together.
 * PlayHiebsound picks a random Schwerthieb clip; the integer Random.Range excludes Length, so
 * every index is valid.
 */
using UnityEngine;

public class spielzeugKroeten : MonoBehaviour
{

    public TechnikBox technikBox;
    public AudioSource audioS;
    Animator anim;
    public AudioClip[] Schwerthieb;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();

        anim.speed = 0;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void startStopKroten()
    {       
        if (technikBox.enabled)
        {
            anim.speed = 0;
            technikBox.enabled = false;
            audioS.enabled = false;
        }

        else
        {
            anim.speed = 1.2f;
            technikBox.enabled = true;
            audioS.enabled = true;
        }
    }

    public void PlayHiebsound()
    {
        audioS.PlayOneShot(Schwerthieb[Random.Range(0, Schwerthieb.Length)]);

    }

}
