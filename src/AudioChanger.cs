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
        // While S is held, each frame starts the source if it is idle and layers one more one-shot
        // of otherSound.
        if (Input.GetKey(KeyCode.S))
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
            audio.PlayOneShot(otherSound);
        }
    }
}
