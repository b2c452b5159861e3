using UnityEngine;


public class AudioChanger : MonoBehaviour
{
    public AudioClip otherSound;
    public AudioClip MainSound;
    public AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        // While S is held, the source starts with one one-shot of otherSound whenever it is idle,
        // so the sound repeats without stacking.
        if (Input.GetKey(KeyCode.S))
        {
            if (!audio.isPlaying)
            {
                audio.Play();
                audio.PlayOneShot(otherSound);
            }
        }
    }
}
