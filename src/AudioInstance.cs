using UnityEngine;

/// <summary>
/// Disables its object once the AudioSource has played and stopped. A source that never starts
/// stays active.
/// </summary>
public class AudioInstance : MonoBehaviour {

    public bool begunPlaying; // Bool for if the audio has begun playing or not

    /// <summary>
    /// The two-step flag keeps a source that has not started yet from being disabled straight away.
    /// </summary>
    void Update()
    {

        // If the sound hasn't started playing
        if (begunPlaying == false)
        {
            // If the object is playing
            if (gameObject.GetComponent<AudioSource>().isPlaying == true)
            {
                // Set begunPlaying to true because it has now begun playing
                begunPlaying = true;
            }
        }
        else
        {
            // If the object is no longer playing
            if (gameObject.GetComponent<AudioSource>().isPlaying == false)
            {
                // Call KillInstance which disables it
                KillInstance();
            }
        }
    }
    // Cleans the instance up and makes it disabled so it's not in the way
    void KillInstance()
    {
        // Clearing the flag and resetting the source means a later reactivation starts with no
        // clip, volume 1 and pitch 1.
        begunPlaying = false;
        // Set clip to null
        gameObject.GetComponent<AudioSource>().clip = null;
        gameObject.GetComponent<AudioSource>().volume = 1.0f;
        gameObject.GetComponent<AudioSource>().pitch = 1.0f;
        // Set it to be disabled
        gameObject.SetActive(false);
    }
}
